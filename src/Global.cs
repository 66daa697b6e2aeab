/*
 * Holds build-wide constants and settings, plus a persistent Global object that sets up the active
 * store system when it wakes and starts or stops a Chartboost session as the app gains or loses
 * focus. Static properties reach the instance fields through a lazily created singleton.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public enum AndroidStore
{
	GOOGLE_PLAY,
	SAMSUNG_STORE,
	AMAZON_STORE,
}

public class Global : MonoBehaviour 
{
	public const string VERSION = "1.1";
	public const bool CHARTBOOST_TEST = false;
	public const AndroidStore androidStore = AndroidStore.GOOGLE_PLAY;

	public const string ANALYTICS_CATEGORY	= "GD " + VERSION;

	[DllImport("__Internal")]
	extern private static void logEvent(string category, string action, string label, int val);

	static private Global singleton;
	/// <summary>
	/// On first access with no instance, this creates a new GameObject carrying Global. Its Awake
	/// then also assigns singleton and marks the object to survive scene loads.
	/// </summary>
	static private Global Singleton { get { if(singleton == null) { GameObject g = new GameObject("Global"); g.AddComponent(typeof(Global)); singleton = g.GetComponent<Global>(); } return singleton; } }

	internal static IStoreSystem ActiveStore;

	public static bool SIMULATE_TABLET = true;
	
	public string spawnInfoFile = "digsequences";	
	public string specialInfoFile = "specialevents";
	
	/// <summary>
	/// Index i of DIFFICULTY_START and DIFFICULTY_END bounds one band, and each end equals the next
	/// band's start. For example, band 1 runs from 2000 to 4000.
	/// </summary>
	public static int[] DIFFICULTY_START = { 0, 2000, 4000 };	
	public static int[] DIFFICULTY_END = { 2000, 4000, 100000 };

	/// <summary>
	/// The first call stores the current DateTime ticks in PlayerPrefs as a string. Later calls
	/// parse that string back, so the same ID is returned each time.
	/// </summary>
	public static long GetUniquePlayerID
	{
		get
		{
			long id;

			if(PlayerPrefs.HasKey("uniquePlayerID"))
			{
				id = System.Convert.ToInt64(PlayerPrefs.GetString("uniquePlayerID"));
			}
			else
			{
				id = System.DateTime.Now.Ticks;

				PlayerPrefs.SetString("uniquePlayerID", id.ToString());

			}

			return id;
		}
	}


	public static string SpawnInfoFile { get { return Singleton.spawnInfoFile; } }
	public static string SpecialInfoFile { get { return Singleton.specialInfoFile; } }

	void Awake()
	{
		singleton = this;
		DontDestroyOnLoad(this.gameObject);

		ActiveStore = new GoogleStoreSystem();

		if(ActiveStore == null)
			ActiveStore = new DummyStoreSystem();

		ActiveStore.Initialize();
	}

	public static void LogEvent(string category, string action, string label, int val)
	{
	}

	void Update()
	{
	
	}

	/// <summary>
	/// The flag is true when the app gains focus, which opens a Chartboost session; losing focus
	/// ends the session.
	/// </summary>
	void OnApplicationFocus(bool pauseStatus) 
	{
		if (pauseStatus) 
		{	//http://docs.chartboost.com/ios/api/track_session/index.html
			ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
			ChartBoostAndroid.onStart();
		} 
		else 
		{
			ChartBoostAndroid.onStop();
		}
	}
}
