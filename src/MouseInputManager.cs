/*
 * Mouse or touch input for the game's own buttons.
 */
using UnityEngine;

public class MouseInputManager
{
	private static int consumedFrame = -1;

	public static Vector3 MousePosition { get { return Input.mousePosition; } }

	/// <summary>True in the frame the button is let go, unless the release was already consumed.</summary>
	public static bool MouseReleased(bool consume)
	{
		if (!Input.GetMouseButtonUp(0) || consumedFrame == Time.frameCount)
			return false;
		if (consume)
			consumedFrame = Time.frameCount;
		return true;
	}
}
