/*
 * Whether high-resolution graphics are forced, as chosen on the graphics select screen.
 */
using UnityEngine;

public class HighresGraphicReplace : MonoBehaviour
{
	public static bool FORCE_HIGHRES;
}
