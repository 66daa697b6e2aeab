/*
 * The ground the player drills through: head starts skip a stretch of it, and the special switch
 * turns the bonus ground on or off.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
	public const float HEADSTART_DISTANCE = 500;
	public const float SUPER_HEADSTART_DISTANCE = 1500;

	internal static float skipDistance;
	internal static bool special;

	public static void Headstart()
	{
		skipDistance = HEADSTART_DISTANCE;
	}

	public static void SuperHeadstart()
	{
		skipDistance = SUPER_HEADSTART_DISTANCE;
	}

	public static void SpecialSwitch()
	{
		special = !special;
	}
}
