/*
 * Holds the UI camera and the UI screens, and shows one screen at a time.
 */
using System;
using UnityEngine;

public class HudManager : MonoBehaviour
{
	private static HudManager singleton;

	public Camera uiCamera;
	public MonoBehaviour[] screens;

	public static Camera UICamera { get { return singleton.uiCamera; } }

	void Awake()
	{
		singleton = this;
	}

	/// <summary>Turns on the screen of the given type and turns off the others.</summary>
	public static void ActivateUIScreen(Type screen)
	{
		foreach (MonoBehaviour s in singleton.screens)
			s.gameObject.SetActiveRecursively(s.GetType() == screen);
	}
}
