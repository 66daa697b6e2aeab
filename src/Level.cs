/*
 * The level object that spawned pickups are placed under.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
	public static Level Singleton;

	void Awake()
	{
		Singleton = this;
	}
}
