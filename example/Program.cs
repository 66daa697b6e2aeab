/*
 * The start program: does the engine's part for the game scripts. It builds the scene, steps
 * frames and prints what the game does. The first argument names the job; the rest is its input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each job builds what it needs, most through Scene.BuildStart or Scene.BuildPlay, which clear the
/// engine loop first and also null PoolManager.resetPools, so a job starts from a fresh scene even
/// after another one ran in the same process.
/// </summary>
public static class Program
{
	/// <summary>
	/// With no arguments the job is "start". An unknown job prints the usage lines and returns 1.
	/// Every listed job returns 0 unless it throws, as Enum.Parse or float.Parse do on a bad value.
	/// </summary>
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
		// Jobs given Options(args) read only name=value arguments. The others read positional
		// arguments after the job name. Analytics reads both kinds.
		case "achievements": AchievementsJob(Options(args)); break;
		case "gold": GoldJob(Options(args)); break;
		case "analytics": AnalyticsJob(args); break;
		case "booster": BoosterJob(Options(args)); break;
		case "special": SpecialJob(Options(args)); break;
		case "bullet": BulletJob(Options(args)); break;
		case "track": TrackJob(args); break;
		case "gold-cluster": GoldClusterJob(args); break;
		case "gold-wave": GoldWaveJob(Options(args)); break;
		case "blob": BlobJob(Options(args)); break;
		case "boost-anim": BoostAnimJob(Options(args)); break;
		case "bouncy": BouncyJob(Options(args)); break;
		case "autodestruct": AutoDestructJob(Options(args)); break;
		case "consumables": ConsumablesJob(Options(args)); break;
		case "wrap": WrapJob(args); break;
		case "timers": TimersJob(Options(args)); break;
		case "specialinfo": SpecialInfoJob(Options(args)); break;
		case "animation": AnimationJob(Options(args)); break;
		default:
			Console.WriteLine("jobs: start | global | states [STATE|autostart ...] | textures [SLOT] | tmtest [LOAD|UNLOAD ...]");
			Console.WriteLine("  | startup-graphics | graphic-select [SD|HD|none]");
			Console.WriteLine("  | achievements [signedin=true distance= gold= worms= motherhits= wagon= totaldistance= totalgold= pillars= nearmiss= played=]");
			Console.WriteLine("  | gold [add=N frames=N doubler=true] | analytics PAGE [CATEGORY ACTION [LABEL VALUE]] [account=ID domain=HOST]");
			Console.WriteLine("  | booster [poolsize=N y=N] | special [y=N] | bullet [health=N y=N paused=true] | track [TYPE ...] | gold-cluster [NAME ...]");
			Console.WriteLine("  | gold-wave [nuggets=N offset=N] | blob [points=N min=N max=N | init=true] | boost-anim [x=N y=N] | bouncy [count=N] | autodestruct [time=N]");
			Console.WriteLine("  | consumables [headstart=N super_headstart=N resurrection=N magnet=N tap=NAME|none pause=true] | wrap [WIDTH TEXT...]");
			Console.WriteLine("  | timers [once=N loop=N seconds=N] | specialinfo [file=NAME overwrite=true] | animation [anim=NAME]");
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Scene.BuildStart already steps one frame, so the first line shows the scene just after it
	/// wakes. The main page texture is then loaded by hand and one second of frames runs before the
	/// player position and loaded slots are printed again.
	/// </summary>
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
		// The store is cast to GoogleStoreSystem to reach its owned products.
		GoogleStoreSystem store = Global.ActiveStore as GoogleStoreSystem;
		Console.WriteLine("store: " + Global.ActiveStore.GetType().Name + ", billing connected " + AndroidBilling.connected + ", products owned " + store.ownedProducts.Length);
		// The unique player ID is read twice, so the two printed values show whether a second read
		// returns the same ID.
		Console.WriteLine("player ID: " + Global.GetUniquePlayerID + ", read again: " + Global.GetUniquePlayerID);
		Console.WriteLine("files: " + Global.SpawnInfoFile + ", " + Global.SpecialInfoFile);
		// Focus is gained and then lost, and the Chartboost app ID and session state are printed
		// after each.
		EngineLoop.Focus(true);
		Console.WriteLine("focus gained: Chartboost app " + ChartBoostAndroid.appId + ", session open " + ChartBoostAndroid.sessionOpen);
		EngineLoop.Focus(false);
		Console.WriteLine("focus lost: session open " + ChartBoostAndroid.sessionOpen);
	}

	static void States(string[] args)
	{
		Scene.BuildStart();
		// The default walk leaves STARTUP for each other screen and comes back. Autostart is set
		// after the second MINIGAME visit, so its effect shows on the STARTUP and CREDITS steps
		// that follow.
		string[] steps = args.Length > 1 ? args[1..] : new[] { "CHARACTER_SELECT", "STARTUP", "MINIGAME", "STARTUP", "MINIGAME", "autostart", "STARTUP", "CREDITS", "STARTUP" };
		foreach (string step in steps)
		{
			// "autostart" is a flag, not a state: it sets Minigame.autoStart and runs no frames.
			// Any other step must name a GState member exactly, or Enum.Parse throws.
			if (step == "autostart") { Minigame.autoStart = true; Console.WriteLine("Minigame.autoStart = true"); continue; }
			GameState.SetState((GState)Enum.Parse(typeof(GState), step));
			// One second of frames runs per state, so the switch has taken effect before the
			// screens and texture slots are printed.
			EngineLoop.Run(1);
			Console.WriteLine(GameState.gameState + ": UI " + Scene.ActiveScreen() + ", player " + Player.Singleton.gameObject.active
				+ ", startup graphics " + Scene.startupGraphics.active + ", minigame " + Scene.minigame.active + ", credits " + Scene.credits.active
				+ ", character select " + Scene.characterSelect.active + ", StartUI.autoStart " + StartUI.autoStart);
			Console.WriteLine("  textures " + Scene.LoadedSlots());
		}
	}

	static void Textures(string[] args)
	{
		// The slot defaults to CAVE and otherwise must name a MaterialIndex member.
		MaterialIndex slot = args.Length > 1 ? (MaterialIndex)Enum.Parse(typeof(MaterialIndex), args[1]) : MaterialIndex.CAVE;
		// The loop is cleared but no scene is built, so no TextureManager has woken; the first
		// Load is expected to throw a UnityException, which is caught and printed.
		EngineLoop.Clear();
		try { TextureManager.Load(slot); }
		catch (UnityException e) { Console.WriteLine("Load before wake: " + e.Message); }
		Scene.BuildStart();
		// Scene.BuildStart gives each of its 38 slots a Material at the index of its MaterialIndex
		// value, so m is the material the following calls fill and empty.
		Material m = Scene.textureManager.materials[(int)slot];
		TextureManager.Load(slot);
		Texture first = m.mainTexture;
		TextureManager.Load(slot);
		// The texture after the second Load is compared by reference with the first, showing
		// whether the second call keeps the texture already set.
		Console.WriteLine("Load " + slot + ": " + (first == null ? "empty" : first.name) + ", second Load reuses it: " + (first != null && ReferenceEquals(first, m.mainTexture)));
		TextureManager.Unload(slot);
		Console.WriteLine("Unload: " + (m.mainTexture == null ? "empty" : m.mainTexture.name));
		// The slot is pointed at a path with no file, then given back the name Scene.TextureNames
		// builds, "Textures/" plus the slot name (e.g. "Textures/CAVE"), to show whether a later
		// Load picks the file up again.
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
		// Each named button of the TMTest component is clicked, LOAD then UNLOAD by default. Then
		// 0.2 s runs before the loaded slots are printed.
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
		// FORCE_HIGHRES starts true only when SD is tapped and false for HD or none, so the value
		// printed after the tap shows what the tap set.
		HighresGraphicReplace.FORCE_HIGHRES = tap == "SD";
		GameObject choices = Scene.BuildGraphicSelect();
		Console.WriteLine("FORCE_HIGHRES " + HighresGraphicReplace.FORCE_HIGHRES + ", tapping " + tap);
		// The points match the choices Scene.BuildGraphicSelect places: SD at world x -50, HD at
		// 50, each a 40-wide box, with (140, 90) outside both. On an 800×600 screen,
		// ScreenPoint(-50, 0) uses aspect 1.333: -50 / 266.7 + 0.5 = 0.3125, giving x 250 and y
		// 300.
		Scene.Tap(tap == "SD" ? Scene.ScreenPoint(-50, 0) : tap == "HD" ? Scene.ScreenPoint(50, 0) : Scene.ScreenPoint(140, 90));
		Console.WriteLine("after the tap: FORCE_HIGHRES " + HighresGraphicReplace.FORCE_HIGHRES + ", choices shown " + choices.active + ", level '" + Application.loadedLevelName + "'");
		// The level name is printed right after the tap and again after 0.1 s of frames, so both
		// an immediate and a later level change show.
		EngineLoop.Run(0.1f);
		Console.WriteLine("0.1 s later: level '" + Application.loadedLevelName + "'");
	}

	/// <summary>The job's name=value inputs.</summary>
	static Dictionary<string, string> Options(string[] args)
	{
		// Index 0, the job name, is skipped, and arguments without '=' are ignored. Each argument
		// is split on '=' and its first two pieces kept: "y=5" maps y to "5", "a=b=c" maps a to
		// "b", and a repeated name keeps its last value.
		Dictionary<string, string> o = new Dictionary<string, string>();
		for (int i = 1; i < args.Length; i++)
			if (args[i].Contains('=')) o[args[i].Split('=')[0]] = args[i].Split('=')[1];
		return o;
	}

	/// <summary>
	/// A missing key gives the default. A present value goes through float.Parse, so a non-number
	/// throws. Callers cast to int where a count is needed, which truncates: 2.9 gives 2.
	/// </summary>
	static float Number(Dictionary<string, string> o, string key, float otherwise = 0) { return o.ContainsKey(key) ? float.Parse(o[key]) : otherwise; }

	/// <summary>
	/// True only for the exact text "true"; "True" or "1" give false.
	/// </summary>
	static bool Flag(Dictionary<string, string> o, string key) { return o.ContainsKey(key) && o[key] == "true"; }

	static void AchievementsJob(Dictionary<string, string> o)
	{
		Scene.BuildStart();
		PlayGameServices.signedIn = Flag(o, "signedin");
		// currentRun holds this run's numbers and runningTotals the sums over runs. The two are
		// checked separately below, by CheckAchievementsRun and CheckAchievementsTotals.
		ObjectiveData run = ObjectiveData.currentRun, totals = ObjectiveData.runningTotals;
		run.distanceReached = Number(o, "distance");
		run.goldCollected = (int)Number(o, "gold");
		run.wormsHit = (int)Number(o, "worms");
		run.motherWormHits = (int)Number(o, "motherhits");
		// A given wagon must name a WagonType member; the wagon is NORMAL when the option is
		// absent.
		Player.Singleton.selectedWagon = o.ContainsKey("wagon") ? (WagonType)Enum.Parse(typeof(WagonType), o["wagon"]) : WagonType.NORMAL;
		totals.distanceReached = Number(o, "totaldistance");
		totals.goldCollected = (int)Number(o, "totalgold");
		totals.flamePillarsKilled = (int)Number(o, "pillars");
		totals.motherWormNearMiss = (int)Number(o, "nearmiss");
		// timePlayed is written only when played is given; otherwise the value already in
		// PlayerPrefs stays.
		if (o.ContainsKey("played")) PlayerPrefs.SetFloat("timePlayed", Number(o, "played"));
		Console.WriteLine("signed in " + PlayGameServices.isSignedIn() + "; kept from earlier runs: rainbow distance " + PlayerPrefs.GetFloat("rainbowDistance")
			+ ", blind faith gold " + PlayerPrefs.GetInt("blindFaithGold") + ", runs not hit by worms " + PlayerPrefs.GetInt("gamesNotHitByWorms"));
		Achievements.CheckAchievementsRun();
		Console.WriteLine("run check sent: " + string.Join(" ", PlayGameServices.unlocked));
		// The unlocked list is cleared between the two checks, so the second line holds only what
		// the totals check sent.
		PlayGameServices.unlocked.Clear();
		Achievements.CheckAchievementsTotals();
		Console.WriteLine("totals check sent: " + string.Join(" ", PlayGameServices.unlocked));
		// NUMBER7 is unlocked with 50 and then 100, printing what the call returns for each
		// amount.
		Console.WriteLine("UnlockAchievement(NUMBER7, 50) returns " + Achievements.UnlockAchievement(GDAchievement.NUMBER7, 50)
			+ ", at 100 returns " + Achievements.UnlockAchievement(GDAchievement.NUMBER7, 100));
		// The run distance is cast to long for the score, dropping the fraction: 1234.9 is sent as
		// 1234.
		Achievements.ReportScore("distance", (long)run.distanceReached);
		Achievements.ShowAchievements();
		Console.WriteLine("scores submitted: " + string.Join(" ", PlayGameServices.scores) + "; lists shown " + PlayGameServices.listsShown + ", signed in now " + PlayGameServices.isSignedIn());
	}

	static void GoldJob(Dictionary<string, string> o)
	{
		Scene.BuildStart();
		// golddoubler is written to Cloud before GoldManager is added, so it is already stored
		// when GoldManager wakes and the first printed multiplier can reflect it.
		if (o.ContainsKey("doubler")) Cloud.SetInt("golddoubler", 1);
		new GameObject("GoldManager").AddComponent<GoldManager>();
		Console.WriteLine("balance read from Cloud: " + GoldManager.Gold + ", multiplier " + GoldManager.GoldMultiplier);
		// The callback is set after the first balance read, so each goldChanged line comes from a
		// change this job makes.
		GoldManager.goldChanged = () => Console.WriteLine("goldChanged: balance " + GoldManager.Gold + ", Cloud holds " + Cloud.GetInt("gold"));
		PlayGameServices.signedIn = true;
		GoldManager.Gold += (int)Number(o, "add");
		// 600 frames run by default after the change. The file check then shows whether
		// playerprefs.txt was written in persistentDataPath during those frames.
		int frames = o.ContainsKey("frames") ? (int)Number(o, "frames") : 600;
		EngineLoop.Steps(frames);
		Console.WriteLine("after " + frames + " frames: balance " + GoldManager.Gold + ", saved to disk: "
			+ System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "playerprefs.txt")) + "; achievements sent " + string.Join(" ", PlayGameServices.unlocked));
	}

	static void AnalyticsJob(string[] args)
	{
		Dictionary<string, string> o = Options(args);
		// The positional values are the arguments without '='. a[0] is the job name, so a[1] is
		// the page and a[2] to a[5] are category, action, label and value.
		string[] a = Array.FindAll(args, x => !x.Contains('='));
		// Settings is called only when account or domain is given; whichever is missing gets the
		// fixed default written here.
		if (o.ContainsKey("account") || o.ContainsKey("domain"))
			GoogleAnalyticsHelper.Settings(o.ContainsKey("account") ? o["account"] : "UA-XXXXXXXX-X", o.ContainsKey("domain") ? o["domain"] : "");
		string page = a.Length > 1 ? a[1] : "";
		// With a category and action the call logs an event, with the label defaulting to empty
		// and the value to 0; int.Parse throws on a non-integer value. With fewer values only the
		// page is logged, which is empty when none is given.
		if (a.Length > 3)
			GoogleAnalyticsHelper.LogEvent(page, a[2], a[3], a.Length > 4 ? a[4] : "", a.Length > 5 ? int.Parse(a[5]) : 0);
		else
			GoogleAnalyticsHelper.LogPage(page);
		// Only the first request kept by WWW is printed.
		Console.WriteLine(WWW.requests.Count == 0 ? "no request" : "request kept by WWW: " + WWW.requests[0]);
	}

	static void BoosterJob(Dictionary<string, string> o)
	{
		// The pool size, 3 by default, goes to the booster init instance Scene.BuildPlay makes.
		// The first line counts its clones against that number, along with whether the init
		// instance is still there.
		Scene.BuildPlay((int)Number(o, "poolsize", 3));
		Console.WriteLine("pool: " + Scene.Named("Booster(Clone)").Count + " copies, init instance left " + Scene.Named("Booster").Count + ", Preloader.ready " + Preloader.ready);
		// The default y of -70 is just below the lowest drill chain link, which Scene.BuildStart
		// places at local y -20, -40 and -60 under the player.
		float y = Number(o, "y", -70);
		GameObject booster = Booster.Create(new Vector3(0, y, 0), Quaternion.identity);
		Console.WriteLine("created at " + booster.transform.position + ", shown " + booster.active + "; drill chain links at y -20, -40, -60");
		// After three frames the boost left, sound count and burst position are printed, showing
		// whether the booster was picked up.
		EngineLoop.Steps(3);
		Console.WriteLine("3 frames later: booster shown " + booster.active + ", player boost left " + Player.Singleton.boostLeft.ToString("0.00")
			+ ", sounds played " + Scene.sound.played.Count + ", burst at " + Scene.Named("BoostPickupAnim")[0].transform.position);
		// Two boosters at y 1000, far below nothing the player holds, are counted as shown. Then
		// resetPools, the delegate the pools registered as the scene woke, is called and the count
		// printed again.
		for (int i = 0; i < 2; i++) Booster.Create(new Vector3(0, 1000, 0), Quaternion.identity);
		Console.WriteLine("two far away created: shown " + Scene.Shown("Booster(Clone)"));
		PoolManager.resetPools();
		Console.WriteLine("after resetPools: shown " + Scene.Shown("Booster(Clone)"));
	}

	static void SpecialJob(Dictionary<string, string> o)
	{
		Scene.BuildStart();
		// The special starts at y -100 by default, below the drill chain links. One frame then
		// decides whether the player has picked it up.
		GameObject special = Scene.Make("Special", null, 0, Number(o, "y", -100));
		special.AddComponent<Special>();
		Console.WriteLine("special at " + special.transform.position + "; drill chain links at y -20, -40, -60");
		EngineLoop.Step();
		Console.WriteLine("a frame later: player picked up special " + Player.Singleton.specialPickedUp + ", ground special " + Ground.special + ", special left " + (special != null));
	}

	static void BulletJob(Dictionary<string, string> o)
	{
		Scene.BuildPlay();
		Console.WriteLine("pool: " + Scene.Named("Bullet(Clone)").Count + " bullets, init instance left " + Scene.Named("Bullets").Count);
		// The rock blob sits 200 below the origin with health 5 by default, shaped from six points
		// between 25 and 75 from its centre. One frame lets it build its collider before the
		// bounds are printed.
		BlobShape blob = Scene.MakeBlob(0, -200, b => { b.health = (int)Number(o, "health", 5); b.Initialize(new BlackRockShapes { numberOfPoints = 6, minimumDistance = 25, maximumDistance = 75 }); });
		EngineLoop.Step();
		Console.WriteLine("rock blob at " + blob.transform.position + ", health " + blob.health + ", collider " + blob.collider.bounds.min + " to " + blob.collider.bounds.max);
		// The pause is set before any shot, so paused=true shows how the bullets behave while the
		// game is paused.
		PauseManager.Paused = Flag(o, "paused");
		for (int shot = 1; shot <= 3; shot++)
		{
			// Each bullet starts at the y option (default -100) with z 10. It is stepped until it
			// is no longer active or 1.5 s of game time pass, whichever comes first. Three shots
			// show the blob's health over repeated hits, or its destruction.
			GameObject bullet = Bullet.Create(new Vector3(0, Number(o, "y", -100), 10), Quaternion.identity);
			float start = Time.time;
			while (bullet.active && Time.time - start < 1.5f) EngineLoop.Step();
			Console.WriteLine("shot " + shot + ": bullet " + (bullet.active ? "still out" : "back in the pool") + " after " + (Time.time - start).ToString("0.00") + " s at " + bullet.transform.position
				+ ", blob " + (blob == null ? "destroyed" : "health " + blob.health));
		}
	}

	static void TrackJob(string[] args)
	{
		Scene.BuildPlay();
		Scene.AddTrackPool();
		Console.WriteLine("pool filled: " + Scene.Named("TrackSection(Clone)").Count + " sections, Preloader.ready " + Preloader.ready);
		// Each name must be a TrackPiece member; the defaults are LEFT_MIDDLE, TRIPLE and
		// MIDDLE_RIGHT.
		TrackPiece[] types = Array.ConvertAll(args.Length > 1 ? args[1..] : new[] { "LEFT_MIDDLE", "TRIPLE", "MIDDLE_RIGHT" }, t => (TrackPiece)Enum.Parse(typeof(TrackPiece), t));
		for (int i = 0; i < types.Length; i++)
		{
			TrackSection ts = TrackSection.Create(types[i]);
			// A null section means the pool had none free. That type is reported and skipped, and
			// the following types still run.
			if (ts == null) { Console.WriteLine(types[i] + ": pool empty, Create gave null"); continue; }
			// Sections are placed 100 apart going down: 0, -100 and -200 for the three defaults.
			ts.T.position = new Vector3(0, -100 * i, 0);
			// Each section is given its neighbours, with NONE at either end of the list, before
			// its lanes and caps are read.
			ts.SetPrevious(i > 0 ? types[i - 1] : TrackPiece.NONE);
			ts.SetNext(i < types.Length - 1 ? types[i + 1] : TrackPiece.NONE);
			string shown = "";
			GameObject[] lanes = { ts.left, ts.middle, ts.right };
			// Only shown lanes are listed, each with the state of its own start and end cap.
			for (int lane = 0; lane < lanes.Length; lane++)
				if (lanes[lane].active) shown += " " + lanes[lane].name + "(start cap " + ts.starts[lane].active + ", end cap " + ts.endings[lane].active + ")";
			Console.WriteLine(types[i] + " at y " + ts.T.position.y + ":" + shown);
		}
		// With the default spacing, height -130 lies between the second and third sections. The
		// found section's own y is printed to show which one answers.
		TrackSection found = TrackSection.TrackSectionsAtHeight(-130);
		Console.WriteLine("section at height -130: " + (found == null ? "none" : found.sectionType + " at y " + found.T.position.y));
		// DeactivateTrack runs only when a section was found, and the lookup is then repeated.
		if (found != null) TrackSection.DeactivateTrack(found);
		Console.WriteLine("after DeactivateTrack: section at height -130: " + (TrackSection.TrackSectionsAtHeight(-130) == null ? "none" : "still there") + ", shown " + Scene.Shown("TrackSection(Clone)"));
		TrackSection.Reset();
		Console.WriteLine("after Reset: shown " + Scene.Shown("TrackSection(Clone)"));
	}

	static void GoldClusterJob(string[] args)
	{
		Scene.BuildPlay();
		Console.WriteLine("clusters parked: " + Scene.With<GoldCluster>().Count + ", Preloader.ready " + Preloader.ready);
		// Names default to GD twice. Each must be one of the names Scene.BuildPlay registered
		// under "GoldClusters/".
		string[] names = args.Length > 1 ? args[1..] : new[] { "GD", "GD" };
		for (int i = 0; i < names.Length; i++)
		{
			string name = names[i];
			GameObject cluster = GoldCluster.Create(name);
			// Clusters are placed at -300, -600 and so on. One frame runs before Activate, so the
			// created cluster has woken when it is activated.
			cluster.transform.position = new Vector3(0, -300 * (i + 1), 0);
			EngineLoop.Step();
			cluster.GetComponent<GoldCluster>().Activate();
			// Printed for each cluster: how many copies bear the name, how many marker children
			// remain, and where every pickup in the scene sits.
			Console.WriteLine(name + ": copies " + Scene.Named(name).Count + ", markers left " + cluster.transform.childCount + ", pickups under Level at "
				+ string.Join(" ", Scene.Named("Pickup(Clone)").ConvertAll(p => p.transform.position.ToString())));
		}
		GoldCluster.Reset();
		Console.WriteLine("after Reset: clusters shown " + Scene.With<GoldCluster>().FindAll(c => c.gameObject.active).Count);
		GameObject ui = Scene.Make("GoldClusterUI", null, 50, 50);
		// Three Nugget children are placed at local x 0, 15 and 30 under an object at (50, 50).
		// GoldClusterUI is added after them, so they are in place when it wakes, and the gizmo
		// rectangles it draws are listed.
		for (int i = 0; i < 3; i++) Scene.Make("Nugget", ui.transform, 15 * i, 0);
		ui.AddComponent<GoldClusterUI>();
		EngineLoop.DrawGizmos();
		Console.WriteLine("GoldClusterUI gizmos: " + string.Join(" ", Gizmos.drawn.ConvertAll(r => "(" + r.x + ", " + r.y + ", " + r.width + "x" + r.height + ")")));
	}

	static void GoldWaveJob(Dictionary<string, string> o)
	{
		Scene.BuildPlay();
		GameObject wave = Scene.Make("GoldWave");
		// GoldCluster is added first. GoldWave follows with its fields set before it wakes: the
		// Prefabs/Pickup nugget, 5 nuggets and offset 0 by default.
		wave.AddComponent<GoldCluster>();
		Scene.Add<GoldWave>(wave, w => { w.GoldNugget = Resources.Load("Prefabs/Pickup"); w.numberOfNuggets = (int)Number(o, "nuggets", 5); w.waveOffset = Number(o, "offset", 0); });
		// One frame runs, then the cluster size and each child's local position are printed.
		EngineLoop.Step();
		Console.WriteLine("wave size " + wave.GetComponent<GoldCluster>().Size + ", nuggets at:");
		foreach (Transform nugget in wave.transform) Console.WriteLine("  " + nugget.localPosition);
	}

	static void BlobJob(Dictionary<string, string> o)
	{
		Scene.BuildStart();
		bool init = Flag(o, "init");
		BlackRockShapes shape = new BlackRockShapes { numberOfPoints = (int)Number(o, "points", 6), minimumDistance = Number(o, "min", 25), maximumDistance = Number(o, "max", 75) };
		// With init=true only the init field is set and Initialize is never called. Otherwise
		// Initialize builds the shape, with 6 points between 25 and 75 by default.
		BlobShape blob = Scene.MakeBlob(0, -200, b => { if (init) b.init = true; else b.Initialize(shape); });
		EngineLoop.Step();
		Mesh mesh = blob.GetComponent<MeshFilter>().sharedMesh, edge = blob.curve.GetComponent<MeshFilter>().sharedMesh;
		// Triangles are the index count divided by three (18 indices give 6). The collider check
		// compares Mesh objects by reference.
		Console.WriteLine("blob at " + blob.transform.position + ": " + mesh.vertices.Length + " vertices, " + mesh.triangles.Length / 3 + " triangles, largest radius " + blob.highestDistance.ToString("0.0")
			+ ", collider shares the mesh " + ReferenceEquals(blob.GetComponent<MeshCollider>().sharedMesh, mesh));
		Console.WriteLine("BlobCurve edge: " + edge.vertices.Length + " vertices, " + edge.triangles.Length / 3 + " triangles");
		// Damage(1) is followed by one frame before the check; a destroyed UnityEngine object then
		// compares equal to null.
		blob.Damage(1);
		EngineLoop.Step();
		Console.WriteLine("Damage(1) with health 1: blob " + (blob == null ? "destroyed" : "left"));
		// Only with init, a second blob is made at the origin with just init set, and one second
		// later it is checked in the same way.
		if (init)
		{
			blob = Scene.MakeBlob(0, 0, b => b.init = true);
			EngineLoop.Run(1);
			Console.WriteLine("a second blob with init set, one second later: " + (blob == null ? "destroyed" : "left"));
		}
	}

	static void BoostAnimJob(Dictionary<string, string> o)
	{
		Scene.BuildPlay();
		// The burst is the single one Scene.BuildPlay makes. Its circle and lines are looked up
		// once, so both spawns are read from the same sprites.
		GameObject burst = Scene.Named("BoostPickupAnim")[0];
		PackedSprite circle = burst.GetComponent<BoostPickupAnim>().circle, lines = burst.GetComponent<BoostPickupAnim>().lines;
		for (int spawn = 1; spawn <= 2; spawn++)
		{
			// Both spawns go to the same point, (30, 40) by default.
			BoostPickupAnim.Spawn(new Vector3(Number(o, "x", 30), Number(o, "y", 40), 0));
			Console.WriteLine("Spawn " + spawn + ": at " + burst.transform.position + ", shown " + circle.renderer.enabled + ", size " + circle.width);
			// For each spawn, 40 frames are sampled every 10 frames.
			for (int frame = 0; frame < 40; frame += 10)
			{
				EngineLoop.Steps(10);
				// The turn is the angle in degrees from world up to the lines' up vector: up (0,
				// 1) gives 0, (-1, 0) gives 90, and (1, 0) gives -90.
				Console.WriteLine("  +" + (frame + 10) + " frames: circle " + circle.width.ToString("0.0") + " alpha " + circle.color.a.ToString("0.00") + ", lines " + lines.width.ToString("0.0")
					+ " turned " + (Math.Atan2(-lines.transform.up.x, lines.transform.up.y) * 180 / Math.PI).ToString("0") + ", shown " + circle.renderer.enabled);
			}
		}
	}

	static void BouncyJob(Dictionary<string, string> o)
	{
		Scene.BuildPlay();
		// The scene's own bouncy icon, a copy of the prefab, is added before any Create.
		Scene.AddBouncyIcon();
		string[] names = { "gold", "boost", "magnet" };
		for (int i = 0; i < (int)Number(o, "count", 2); i++)
		{
			// Names cycle by i % 3, so count 4 gives gold, boost, magnet, gold; the count is 2 by
			// default.
			BouncyIcon.Create(names[i % names.Length]);
			Console.WriteLine("Create(" + names[i % names.Length] + "): icons " + Scene.With<BouncyIcon>().Count + ", busy " + Busy());
		}
		EngineLoop.Run(1);
		foreach (BouncyIcon icon in Scene.With<BouncyIcon>())
			Console.WriteLine("  after 1 s: " + icon.GetComponentInChildren<PackedSprite>().CurAnimIndex + " at " + icon.transform.position + ", alpha " + icon.GetComponentInChildren<PackedSprite>().color.a.ToString("0.00"));
		// Another 1.1 s brings the total to 2.1 s before the busy count is taken again. The icon
		// count after one more Create shows whether that call added an icon.
		EngineLoop.Run(1.1f);
		Console.WriteLine("after 2.1 s: busy " + Busy());
		BouncyIcon.Create("gold");
		Console.WriteLine("Create(gold) again: icons " + Scene.With<BouncyIcon>().Count + ", busy " + Busy());
	}

	/// <summary>
	/// Counts bouncy icons, shown or hidden, whose ready field is false.
	/// </summary>
	static int Busy() { return Scene.With<BouncyIcon>().FindAll(i => !i.ready).Count; }

	static void AutoDestructJob(Dictionary<string, string> o)
	{
		Scene.BuildStart();
		// ready is cleared before the AutoDestruct wakes. After one frame its value is printed,
		// showing whether the effect set it.
		Preloader.ready = false;
		GameObject effect = new GameObject("Effect");
		// The destruct time is 0.5 s unless given.
		Scene.Add<AutoDestruct>(effect, a => a.time = Number(o, "time", 0.5f));
		EngineLoop.Step();
		Console.WriteLine("started: Preloader.ready " + Preloader.ready);
		// The wait stops once the effect is destroyed or when Time.time reaches 5. That limit is
		// total game time, not 5 s after start.
		float start = Time.time;
		while (effect != null && Time.time < 5) EngineLoop.Step();
		Console.WriteLine("destroyed after " + (Time.time - start).ToString("0.00") + " s more");
	}

	static void ConsumablesJob(Dictionary<string, string> o)
	{
		Scene.BuildStart();
		StartupConsumables consumables = Scene.AddConsumables();
		// For each of the four names with a count above 0, the count is stored in Cloud before
		// AddConsumable is called for it.
		foreach (string name in new[] { "headstart", "super_headstart", "resurrection", "magnet" })
			if (Number(o, name) > 0) { Cloud.SetInt(name, (int)Number(o, name)); StartupConsumables.AddConsumable(name); }
		// If no icon is active after that, one head start is stored and added.
		if (StartupConsumables.activeIcons == 0) { Cloud.SetInt("headstart", 1); StartupConsumables.AddConsumable("headstart"); }
		foreach (ConsumableButton b in consumables.icons)
			if (b.gameObject.active) Console.WriteLine("icon " + b.icon.gameObject.name + " at " + b.transform.position + ", count " + b.text.text);
		// skipDistance is zeroed before the tap, so the head start printed afterwards comes from
		// the tap alone.
		Ground.skipDistance = 0;
		if (o.ContainsKey("tap"))
		{
			// tap picks the active button whose icon object bears that name. When none matches, as
			// with tap=none, the tap goes to world (0, 80).
			ConsumableButton hit = Array.Find(consumables.icons, b => b.gameObject.active && b.icon.gameObject.name == o["tap"]);
			Vector3 at = hit != null ? hit.transform.position : new Vector3(0, 80, 0);
			Scene.Tap(Scene.ScreenPoint(at.x, at.y));
			Console.WriteLine("tapped " + o["tap"] + " at (" + at.x + ", " + at.y + "): head start " + Ground.skipDistance + ", resurrection " + Player.Singleton.resurrection
				+ ", magnet " + Player.Singleton.magnet + ", icons shown " + StartupConsumables.activeIcons);
		}
		PauseManager.Paused = Flag(o, "pause");
		// Frames run for 2.5 s and then three times for 0.25 s, so the icons are read at four
		// times 0.25 s apart after a first longer wait.
		for (int i = 0; i < 4; i++)
		{
			EngineLoop.Run(i == 0 ? 2.5f : 0.25f);
			Console.WriteLine((PauseManager.Paused ? "paused, " : "") + Time.time.ToString("0.00") + " s: icons shown " + StartupConsumables.activeIcons
				+ (StartupConsumables.activeIcons > 0 ? ", first at y " + consumables.icons[0].transform.position.y.ToString("0.0") : ""));
		}
		// The static pause is reset so the process does not stay paused.
		PauseManager.Paused = false;
	}

	static void WrapJob(string[] args)
	{
		// The width defaults to 20, and all further arguments are joined with spaces as the text.
		float width = args.Length > 1 ? float.Parse(args[1]) : 20;
		string text = args.Length > 2 ? string.Join(" ", args[2..]) : "Drill down through the rock and collect all the gold you can find";
		TextMesh mesh = new GameObject("Text").AddComponent<TextMesh>();
		// The text object is made inactive before measuring and wrapping; the printed flag shows
		// it is still inactive afterwards.
		mesh.gameObject.active = false;
		TextSize size = new TextSize(mesh);
		StringUtils.SetTextWordWrapped(mesh, size, text, width);
		Console.WriteLine("wrapped at width " + width + " (text object left hidden: " + !mesh.gameObject.active + "):");
		// Each wrapped line is printed between bars with the width TextSize measures for it.
		foreach (string line in mesh.text.Split('\n')) Console.WriteLine("  |" + line + "| width " + size.GetTextWidth(line));
	}

	static void TimersJob(Dictionary<string, string> o)
	{
		EngineLoop.Clear();
		float seconds = Number(o, "seconds", 2);
		// Both numbers passed to each timer come from the same option: once defaults to 1 and loop
		// to 0.5. The last argument is false for the one-shot timer and true for the looping one.
		Timer once = TimerManager.Create(() => Console.WriteLine(Time.time.ToString("0.00") + " s: one-shot timer fired"), Number(o, "once", 1), Number(o, "once", 1), true, false);
		Timer loop = TimerManager.Create(() => Console.WriteLine(Time.time.ToString("0.00") + " s: looping timer fired"), Number(o, "loop", 0.5f), Number(o, "loop", 0.5f), true, true);
		Console.WriteLine("TimerManager created: " + Scene.Named("TimerManager").Count);
		// With the defaults the looping timer runs 2 s, is paused for 1 s, runs 2 s more and is
		// stopped, then 2 s follow. The times printed by the callbacks show when each timer fired.
		EngineLoop.Run(seconds);
		loop.Pause();
		Console.WriteLine(Time.time.ToString("0.00") + " s: looping timer paused for 1 s");
		EngineLoop.Run(1);
		loop.Continue();
		Console.WriteLine(Time.time.ToString("0.00") + " s: continued");
		EngineLoop.Run(seconds);
		loop.Stop();
		Console.WriteLine(Time.time.ToString("0.00") + " s: looping timer stopped; one-shot running " + once.Running + ", looping running " + loop.Running);
		EngineLoop.Run(seconds);
		Console.WriteLine(Time.time.ToString("0.00") + " s: done");
	}

	static void SpecialInfoJob(Dictionary<string, string> o)
	{
		EngineLoop.Clear();
		string file = o.ContainsKey("file") ? o["file"] : "specialevents";
		// The SpecialInfo folder is created first so Save has a place to write; the file name
		// defaults to specialevents.
		System.IO.Directory.CreateDirectory(Application.streamingAssetsPath + "/SpecialInfo");
		SpecialInfoEditor editor = new GameObject("SpecialInfoEditor").AddComponent<SpecialInfoEditor>();
		editor.specialInfo = new[] {
			new SpecialInfo { name = "Gold rush", mode = SpecialMode.GOLD, triggerDistance = 1000, length = 300, obstacles = false },
			new SpecialInfo { name = "Speed run", mode = SpecialMode.BOOST, triggerDistance = 2500, length = 500, obstacles = true, obstacleChance = 0.25f } };
		Console.WriteLine("saving to " + Application.streamingAssetsPath + "/SpecialInfo/" + file + ".txt");
		// Save gets the overwrite flag, which is false unless overwrite=true is given.
		editor.Save(file, Flag(o, "overwrite"));
		// After Clear(true) the settings count is printed along with whether autosave.txt now
		// exists.
		editor.Clear(true);
		Console.WriteLine("cleared: settings " + (editor.specialInfo == null ? "none" : "" + editor.specialInfo.Length) + ", autosave written " + System.IO.File.Exists(Application.streamingAssetsPath + "/SpecialInfo/autosave.txt"));
		editor.Load(file);
		foreach (SpecialInfo s in editor.specialInfo)
			Console.WriteLine("loaded: " + s.name + ", " + s.mode + ", at " + s.triggerDistance + " for " + s.length + ", obstacles " + s.obstacles + " (" + s.obstacleChance + ")");
		// other.txt is written with BinaryFormatter holding a List<string> rather than settings.
		// Loading it shows how many settings the editor keeps afterwards.
		using (System.IO.FileStream other = System.IO.File.Create(Application.streamingAssetsPath + "/SpecialInfo/other.txt"))
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(other, new List<string> { "not a setting" });
		Console.WriteLine("loading other.txt, which holds a list of strings:");
		editor.Load("other");
		Console.WriteLine("settings kept: " + editor.specialInfo.Length);
	}

	static void AnimationJob(Dictionary<string, string> o)
	{
		EngineLoop.Clear();
		GameObject go = new GameObject("Sprite");
		// The sprite gets three animation names, and AnimationTest is pointed at it with anim set
		// to drill unless given.
		PackedSprite sprite = go.AddComponent<PackedSprite>();
		sprite.animations = new[] { "idle", "drill", "boost" };
		go.AddComponent<AnimationTest>().sprite = sprite;
		go.GetComponent<AnimationTest>().anim = o.ContainsKey("anim") ? o["anim"] : "drill";
		// One frame lets the GUI lay out its controls before they are listed. After clicking Play,
		// one more frame runs and the anim field and the GUI are printed again.
		EngineLoop.Step();
		Console.WriteLine("GUI: " + string.Join(" ", GUILayout.shown));
		GUILayout.Click("Play");
		EngineLoop.Step();
		Console.WriteLine("clicked Play (" + go.GetComponent<AnimationTest>().anim + "), GUI: " + string.Join(" ", GUILayout.shown));
	}
}
