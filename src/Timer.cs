/*
 * Countdown ticked by TimerManager that fires its callbacks once the remaining time drops below
 * zero, then restarts with a new duration if looping or stops. Durations are random between the
 * minimum and maximum, or fixed when they are equal.
 */
using UnityEngine;

public class Timer {
	
	public delegate void TimerCallback();
	
	private TimerCallback callback;
	
	private float startTime;
	
	private float flMinTime;
	private float flMaxTime;
	
	private float flTime;
	
	private bool running;
	private bool looping;
	
	public bool Running {
		get {
			return running;
		}
	}
	
	public void Initialize(TimerCallback cb, float minTime, float maxTime, bool start, bool loop) {
		flMinTime = minTime;
		flMaxTime = maxTime;
		
		if (flMinTime == flMaxTime) {
			startTime = flMinTime;
		} else {
			startTime = Random.Range(flMinTime, flMaxTime);
		}

		flTime = startTime;
		
		// Callbacks are added, so initializing the same timer again stacks another one.
		callback += cb;
		
		running = start;
		looping = loop;
	}
	
	/// <summary>
	/// Only picks the next duration; the running countdown is unchanged until Start or Reset.
	/// </summary>
	public void SetTime (float minTime, float maxTime) {
		flMinTime = minTime;
		flMaxTime = maxTime;
		
		if (flMinTime == flMaxTime) {
			startTime = flMinTime;
		} else {
			startTime = Random.Range(flMinTime, flMaxTime);
		}
	}
	
	public void Start () {
		if (flMinTime == flMaxTime) {
			startTime = flMinTime;
		} else {
			startTime = Random.Range(flMinTime, flMaxTime);
		}
		
		flTime = startTime;
		running = true;
	}
	
	public void Reset (bool start) {
		if (flMinTime == flMaxTime) {
			startTime = flMinTime;
		} else {
			startTime = Random.Range(flMinTime, flMaxTime);
		}
		
		flTime = startTime;
		running = start;
	}
	
	public void Stop () {
		running = false;
		// Continue after Stop does nothing, since Update needs time above zero.
		flTime = 0;
	}
	
	public void Pause () {
		running = false;
	}
	
	public void Continue () {
		running = true;
	}
	
	internal void Update (float deltaTime) {
		if (flTime > 0 && running) {
			flTime -= deltaTime;
			
			if (flTime < 0) {
				if (looping) {
					// State is settled before the callback, so a callback that calls Stop or Start
					// keeps its effect.
					Reset(true);
				}
				else {
					Stop();
				}
				
				if (callback != null)
					callback();
			}
		}
	}
}
