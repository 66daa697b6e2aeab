/*
 * Saved game values, kept through PlayerPrefs.
 */
using UnityEngine;

public class Cloud
{
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static void Save() { PlayerPrefs.Save(); }
}
