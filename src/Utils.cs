/*
 * Small transform helpers.
 */
using UnityEngine;

public class Utils
{
	/// <summary>Moves the transform to x in its parent, keeping its local y and z; p holds the result.</summary>
	public static void SetXPosition(ref Vector3 p, Transform t, float x)
	{
		p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}
}
