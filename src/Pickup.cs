/*
 * A gold nugget pickup; Create makes one from the Prefabs/Pickup prefab in Resources.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
	private static Object prefab;

	public static GameObject Create()
	{
		if (prefab == null)
			prefab = Resources.Load("Prefabs/Pickup");
		return Instantiate(prefab) as GameObject;
	}
}
