/*
 * Stand-in for the Unity engine's application services (Application, Screen, Input, PlayerPrefs,
 * Debug, Resources, WWW, UnityException): only what the game scripts call. Resources reads a
 * Resources folder next to the program, PlayerPrefs keeps a file in the persistent data folder and
 * WWW only keeps its URL, since nothing here reaches a network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static string loadedLevelName = "";
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("Loaded level " + name);
		}
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static Resolution currentResolution { get { Resolution r; r.width = width; r.height = height; return r; } }
	}

	/// <summary>The start program holds and lets go of the mouse button; a release counts in the frame after it lets go.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool previousMouse;

		public static bool GetMouseButtonUp(int button) { return previousMouse && !mouseHeld; }
		public static float GetAxis(string axis) { return axis == "Fire1" && mouseHeld ? 1 : 0; }
	}

	/// <summary>Values live in memory; Save writes them to a file that the next start reads.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File))
							values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return HasKey(key) ? Values[key] : ""; }
		public static int GetInt(string key) { return HasKey(key) ? int.Parse(Values[key]) : 0; }
		public static float GetFloat(string key) { return HasKey(key) ? float.Parse(Values[key], System.Globalization.CultureInfo.InvariantCulture) : 0; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	/// <summary>
	/// Load gives an asset the start program added under that path, else reads Resources/path.png
	/// as a texture or Resources/path.wav as a sound clip; null when there is neither.
	/// </summary>
	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path)
		{
			if (assets.ContainsKey(path)) return assets[path];
			string file = Path.Combine(folder, path);
			if (File.Exists(file + ".png")) return new Texture2D(2, 2) { name = Path.GetFileName(path) };
			if (File.Exists(file + ".wav")) return new AudioClip { name = Path.GetFileName(path) };
			return null;
		}

		/// <summary>The editor's project-path loader; here only project files under the program folder are found.</summary>
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, assetPath)) ? new Texture2D(2, 2) { name = Path.GetFileName(assetPath) } : null;
		}

		public static void UnloadAsset(Object asset) { }
		public static void UnloadUnusedAssets() { }
	}

	public class WWW
	{
		public static List<string> requests = new List<string>();
		public string url;

		public WWW(string url) { this.url = url; requests.Add(url); }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
