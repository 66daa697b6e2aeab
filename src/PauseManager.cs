/*
 * Whether the game is paused.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
	public static bool Paused;
}
