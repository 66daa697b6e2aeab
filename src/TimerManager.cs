/*
 * Created on first use, it ticks every timer made through Create once per frame with
 * Time.deltaTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerManager : MonoBehaviour {
	List<Timer> timerList = new List<Timer>();
	
	private static TimerManager _instance = null;
	private static TimerManager Instance	
	{
		get
		{
			if(_instance == null)
			{
				// The first access builds a GameObject named TimerManager carrying this component
				// and caches it.
				GameObject obj = new GameObject("TimerManager", typeof(TimerManager));
				_instance = obj.GetComponent<TimerManager>();
			}
			
			return _instance;
		}
	}
	
	public static Timer Create(Timer.TimerCallback cb, float minTime, float maxTime, bool start, bool loop) {
		Timer t = new Timer();
		t.Initialize(cb, minTime, maxTime, start, loop);
		
		// The timer stays in this list and keeps being ticked, stopped or not.
		Instance.timerList.Add(t);
		
		return t;
	}
	
	void OnDestroy () {
	}
	
	void Update () {
		for (int i = 0; i < timerList.Count; i++) {
			timerList[i].Update(Time.deltaTime);
		}
	}
}
