/*
 * Display names and descriptions for wagons; the same index in both arrays refers to the same
 * wagon.
 */
using UnityEngine;

public class GlobalText : MonoBehaviour 
{
	public static string[] wagonNames	= { "Normal Cart", "Saiyan Cart", "Scrap Cart" };
	public static string[] wagonDescr	= { "Just any old cart. A gift from your great great grandfather.", "This cart reaches depths of over 9000!", "This cart may not look it, but it's built to last!" };
}
