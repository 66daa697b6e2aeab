/*
 * The start screen's UI; autoStart tells it to start a run as soon as it is shown.
 */
using UnityEngine;

public class StartUI : MonoBehaviour
{
	public static bool autoStart;
}
