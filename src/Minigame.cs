/*
 * Static switches that show or hide the Minigame object and its children, using the instance that
 * woke last.
 */
using UnityEngine;

public class Minigame : MonoBehaviour {
	public static bool autoStart;
	
	private static Minigame singleton;
	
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
