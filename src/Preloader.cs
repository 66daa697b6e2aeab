/*
 * Set ready by the pools and effects once they have loaded.
 */
using UnityEngine;

public class Preloader : MonoBehaviour
{
	public static bool ready;
}
