/*
 * The start program: does the engine's part for the game scripts. It builds the scene, steps
 * frames and prints what the game does. The first argument names the job; the rest is its input.
 */
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string job = args.Length > 0 ? args[0] : "start";
		switch (job)
		{
		case "start": Start(); break;
		case "global": GlobalJob(); break;
		case "states": States(args); break;
		case "textures": Textures(args); break;
		case "tmtest": TMTestJob(args); break;
		case "startup-graphics": StartupGraphicsJob(); break;
		case "graphic-select": GraphicSelectJob(args); break;
		case "achievements": AchievementsJob(Options(args)); break;
		case "gold": GoldJob(Options(args)); break;
		case "analytics": AnalyticsJob(args); break;
		default:
			Console.WriteLine("jobs: start | global | states [STATE|autostart ...] | textures [SLOT] | tmtest [LOAD|UNLOAD ...]");
			Console.WriteLine("  | startup-graphics | graphic-select [SD|HD|none]");
			Console.WriteLine("  | achievements [signedin=true distance= gold= worms= motherhits= wagon= totaldistance= totalgold= pillars= nearmiss= played=]");
			Console.WriteLine("  | gold [add=N frames=N doubler=true] | analytics PAGE [CATEGORY ACTION [LABEL VALUE]] [account=ID domain=HOST]");
			return 1;
		}
		return 0;
	}

	static void Start()
	{
		Scene.BuildStart();
		Console.WriteLine("started: frame " + Time.frameCount + ", UI screen " + Scene.ActiveScreen() + ", textures " + Scene.LoadedSlots());
		TextureManager.Load(MaterialIndex.UI_MAINPAGE);
		EngineLoop.Run(1);
		Console.WriteLine("after 1 s: frame " + Time.frameCount + ", player at " + Player.Singleton.Position + ", textures " + Scene.LoadedSlots());
	}

	static void GlobalJob()
	{
		Scene.BuildStart();
		GoogleStoreSystem store = Global.ActiveStore as GoogleStoreSystem;
		Console.WriteLine("store: " + Global.ActiveStore.GetType().Name + ", billing connected " + AndroidBilling.connected + ", products owned " + store.ownedProducts.Length);
		Console.WriteLine("player ID: " + Global.GetUniquePlayerID + ", read again: " + Global.GetUniquePlayerID);
		Console.WriteLine("files: " + Global.SpawnInfoFile + ", " + Global.SpecialInfoFile);
		EngineLoop.Focus(true);
		Console.WriteLine("focus gained: Chartboost app " + ChartBoostAndroid.appId + ", session open " + ChartBoostAndroid.sessionOpen);
		EngineLoop.Focus(false);
		Console.WriteLine("focus lost: session open " + ChartBoostAndroid.sessionOpen);
	}

	static void States(string[] args)
	{
		Scene.BuildStart();
		string[] steps = args.Length > 1 ? args[1..] : new[] { "CHARACTER_SELECT", "STARTUP", "MINIGAME", "STARTUP", "MINIGAME", "autostart", "STARTUP", "CREDITS", "STARTUP" };
		foreach (string step in steps)
		{
			if (step == "autostart") { Minigame.autoStart = true; Console.WriteLine("Minigame.autoStart = true"); continue; }
			GameState.SetState((GState)Enum.Parse(typeof(GState), step));
			EngineLoop.Run(1);
			Console.WriteLine(GameState.gameState + ": UI " + Scene.ActiveScreen() + ", player " + Player.Singleton.gameObject.active
				+ ", startup graphics " + Scene.startupGraphics.active + ", minigame " + Scene.minigame.active + ", credits " + Scene.credits.active
				+ ", character select " + Scene.characterSelect.active + ", StartUI.autoStart " + StartUI.autoStart);
			Console.WriteLine("  textures " + Scene.LoadedSlots());
		}
	}

	static void Textures(string[] args)
	{
		MaterialIndex slot = args.Length > 1 ? (MaterialIndex)Enum.Parse(typeof(MaterialIndex), args[1]) : MaterialIndex.CAVE;
		EngineLoop.Clear();
		try { TextureManager.Load(slot); }
		catch (UnityException e) { Console.WriteLine("Load before wake: " + e.Message); }
		Scene.BuildStart();
		Material m = Scene.textureManager.materials[(int)slot];
		TextureManager.Load(slot);
		Texture first = m.mainTexture;
		TextureManager.Load(slot);
		Console.WriteLine("Load " + slot + ": " + (first == null ? "empty" : first.name) + ", second Load reuses it: " + (first != null && ReferenceEquals(first, m.mainTexture)));
		TextureManager.Unload(slot);
		Console.WriteLine("Unload: " + (m.mainTexture == null ? "empty" : m.mainTexture.name));
		TextureManager.ReplaceWith(slot, "Textures/Missing");
		TextureManager.Load(slot);
		Console.WriteLine("Load with a missing file: " + (m.mainTexture == null ? "empty" : m.mainTexture.name));
		TextureManager.ReplaceWith(slot, Scene.TextureNames()[(int)slot]);
		TextureManager.Load(slot);
		Console.WriteLine("next Load with the file back: " + (m.mainTexture == null ? "empty" : m.mainTexture.name));
	}

	static void TMTestJob(string[] args)
	{
		Scene.BuildStart();
		new GameObject("TMTest").AddComponent<TMTest>();
		foreach (string button in args.Length > 1 ? args[1..] : new[] { "LOAD", "UNLOAD" })
		{
			GUILayout.Click(button);
			EngineLoop.Run(0.2f);
			Console.WriteLine("clicked " + button + ": textures " + Scene.LoadedSlots());
		}
	}

	static void StartupGraphicsJob()
	{
		Scene.BuildStart();
		StartupGraphics.Hide();
		Console.WriteLine("Hide: startup graphics " + Scene.startupGraphics.active + ", logo " + Scene.logo.active);
		StartupGraphics.Show();
		Console.WriteLine("Show: startup graphics " + Scene.startupGraphics.active + ", logo " + Scene.logo.active);
	}

	static void GraphicSelectJob(string[] args)
	{
		string tap = args.Length > 1 ? args[1] : "HD";
		HighresGraphicReplace.FORCE_HIGHRES = tap == "SD";
		GameObject choices = Scene.BuildGraphicSelect();
		Console.WriteLine("FORCE_HIGHRES " + HighresGraphicReplace.FORCE_HIGHRES + ", tapping " + tap);
		Scene.Tap(tap == "SD" ? Scene.ScreenPoint(-50, 0) : tap == "HD" ? Scene.ScreenPoint(50, 0) : Scene.ScreenPoint(140, 90));
		Console.WriteLine("after the tap: FORCE_HIGHRES " + HighresGraphicReplace.FORCE_HIGHRES + ", choices shown " + choices.active + ", level '" + Application.loadedLevelName + "'");
		EngineLoop.Run(0.1f);
		Console.WriteLine("0.1 s later: level '" + Application.loadedLevelName + "'");
	}

	/// <summary>The job's name=value inputs.</summary>
	static System.Collections.Generic.Dictionary<string, string> Options(string[] args)
	{
		System.Collections.Generic.Dictionary<string, string> o = new System.Collections.Generic.Dictionary<string, string>();
		for (int i = 1; i < args.Length; i++)
			if (args[i].Contains('=')) o[args[i].Split('=')[0]] = args[i].Split('=')[1];
		return o;
	}

	static float Number(System.Collections.Generic.Dictionary<string, string> o, string key) { return o.ContainsKey(key) ? float.Parse(o[key]) : 0; }

	static void AchievementsJob(System.Collections.Generic.Dictionary<string, string> o)
	{
		Scene.BuildStart();
		PlayGameServices.signedIn = o.ContainsKey("signedin") && o["signedin"] == "true";
		ObjectiveData run = ObjectiveData.currentRun, totals = ObjectiveData.runningTotals;
		run.distanceReached = Number(o, "distance");
		run.goldCollected = (int)Number(o, "gold");
		run.wormsHit = (int)Number(o, "worms");
		run.motherWormHits = (int)Number(o, "motherhits");
		Player.Singleton.selectedWagon = o.ContainsKey("wagon") ? (WagonType)Enum.Parse(typeof(WagonType), o["wagon"]) : WagonType.NORMAL;
		totals.distanceReached = Number(o, "totaldistance");
		totals.goldCollected = (int)Number(o, "totalgold");
		totals.flamePillarsKilled = (int)Number(o, "pillars");
		totals.motherWormNearMiss = (int)Number(o, "nearmiss");
		if (o.ContainsKey("played")) PlayerPrefs.SetFloat("timePlayed", Number(o, "played"));
		Console.WriteLine("signed in " + PlayGameServices.isSignedIn() + "; kept from earlier runs: rainbow distance " + PlayerPrefs.GetFloat("rainbowDistance")
			+ ", blind faith gold " + PlayerPrefs.GetInt("blindFaithGold") + ", runs not hit by worms " + PlayerPrefs.GetInt("gamesNotHitByWorms"));
		Achievements.CheckAchievementsRun();
		Console.WriteLine("run check sent: " + string.Join(" ", PlayGameServices.unlocked));
		PlayGameServices.unlocked.Clear();
		Achievements.CheckAchievementsTotals();
		Console.WriteLine("totals check sent: " + string.Join(" ", PlayGameServices.unlocked));
		Console.WriteLine("UnlockAchievement(NUMBER7, 50) returns " + Achievements.UnlockAchievement(GDAchievement.NUMBER7, 50)
			+ ", at 100 returns " + Achievements.UnlockAchievement(GDAchievement.NUMBER7, 100));
		Achievements.ReportScore("distance", (long)run.distanceReached);
		Achievements.ShowAchievements();
		Console.WriteLine("scores submitted: " + string.Join(" ", PlayGameServices.scores) + "; lists shown " + PlayGameServices.listsShown + ", signed in now " + PlayGameServices.isSignedIn());
	}

	static void GoldJob(System.Collections.Generic.Dictionary<string, string> o)
	{
		Scene.BuildStart();
		if (o.ContainsKey("doubler")) Cloud.SetInt("golddoubler", 1);
		new GameObject("GoldManager").AddComponent<GoldManager>();
		Console.WriteLine("balance read from Cloud: " + GoldManager.Gold + ", multiplier " + GoldManager.GoldMultiplier);
		GoldManager.goldChanged = () => Console.WriteLine("goldChanged: balance " + GoldManager.Gold + ", Cloud holds " + Cloud.GetInt("gold"));
		PlayGameServices.signedIn = true;
		GoldManager.Gold += (int)Number(o, "add");
		int frames = o.ContainsKey("frames") ? (int)Number(o, "frames") : 600;
		EngineLoop.Steps(frames);
		Console.WriteLine("after " + frames + " frames: balance " + GoldManager.Gold + ", saved to disk: "
			+ System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "playerprefs.txt")) + "; achievements sent " + string.Join(" ", PlayGameServices.unlocked));
	}

	static void AnalyticsJob(string[] args)
	{
		System.Collections.Generic.Dictionary<string, string> o = Options(args);
		string[] a = Array.FindAll(args, x => !x.Contains('='));
		if (o.ContainsKey("account") || o.ContainsKey("domain"))
			GoogleAnalyticsHelper.Settings(o.ContainsKey("account") ? o["account"] : "UA-XXXXXXXX-X", o.ContainsKey("domain") ? o["domain"] : "");
		string page = a.Length > 1 ? a[1] : "";
		if (a.Length > 3)
			GoogleAnalyticsHelper.LogEvent(page, a[2], a[3], a.Length > 4 ? a[4] : "", a.Length > 5 ? int.Parse(a[5]) : 0);
		else
			GoogleAnalyticsHelper.LogPage(page);
		Console.WriteLine(WWW.requests.Count == 0 ? "no request" : "request kept by WWW: " + WWW.requests[0]);
	}
}
