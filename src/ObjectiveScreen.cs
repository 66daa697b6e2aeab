/*
 * The objective screen's mode; while it is PAUSE a run's checks leave some achievements out.
 */
using UnityEngine;

public enum ObjectiveScreenMode
{
	START,
	PAUSE,
	GAME_OVER,
}

public class ObjectiveScreen : MonoBehaviour
{
	public static ObjectiveScreenMode mode = ObjectiveScreenMode.START;
}
