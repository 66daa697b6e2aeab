/*
 * Static switches that show or hide the Credits object and its children, using the instance that
 * woke last.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	private static Credits singleton;
	
	void Awake ()
	{
		singleton = this;
	}
	
	public static void Hide () {
		singleton.gameObject.SetActiveRecursively(false);
	}
	
	public static void Show () {
		singleton.gameObject.SetActiveRecursively(true);
	}
}
