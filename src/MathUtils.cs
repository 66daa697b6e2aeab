/*
 * Shared math helpers.
 */
using UnityEngine;

public class MathUtils
{
	/// <summary>Eases from a to b along half a cosine as t goes from 0 to 1.</summary>
	public static float CosInterpolate(float a, float b, float t)
	{
		float f = (1 - Mathf.Cos(t * Mathf.PI)) * 0.5f;
		return a * (1 - f) + b * f;
	}
}
