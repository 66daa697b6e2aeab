/*
 * Game time: the frame's time, or none while paused.
 */
using UnityEngine;

public class GlobalTime
{
	public static float deltaTime { get { return PauseManager.Paused ? 0 : Time.deltaTime; } }
}
