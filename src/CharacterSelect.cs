/*
 * Static switches that show or hide the CharacterSelect object and its children, using the instance that
 * woke last.
 */
using UnityEngine;

public class CharacterSelect : MonoBehaviour {
	private static CharacterSelect singleton;
	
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
