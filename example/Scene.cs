/*
 * What the game's scene and prefabs would hold, built with the real scripts: the start program
 * and the tests both join the game through these.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	public static TextureManager textureManager;
	public static HudManager hud;
	public static GameObject logo, startupGraphics, minigame, credits, characterSelect;
	public static AudioSource sound;

	/// <summary>Adds a component with its fields set before it wakes, as a scene's saved values are.</summary>
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		bool wasActive = go.active;
		go.active = false;
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		go.active = wasActive;
		return c;
	}

	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool asset = false)
	{
		GameObject go = new GameObject(name, asset);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static string[] TextureNames()
	{
		string[] names = new string[38];
		for (int i = 0; i < names.Length; i++)
			names[i] = Enum.IsDefined(typeof(MaterialIndex), i) ? "Textures/" + (MaterialIndex)i : "";
		return names;
	}

	/// <summary>The start scene: Global, TextureManager, BlackScreen, HudManager with its screens, Player and the shown and hidden screen objects.</summary>
	public static void BuildStart()
	{
		EngineLoop.Clear();
		// A fresh start: the pools register their resets again as the scene wakes.
		PoolManager.resetPools = null;
		GameState.gameState = GState.STARTUP;
		new GameObject("Global").AddComponent<Global>();
		Material[] materials = new Material[38];
		for (int i = 0; i < materials.Length; i++) materials[i] = new Material { name = ((MaterialIndex)i).ToString() };
		textureManager = Add<TextureManager>(new GameObject("TextureManager"), t => { t.materials = materials; t.textureNames = TextureNames(); });
		new GameObject("BlackScreen").AddComponent<BlackScreen>();
		new GameObject("GameState").AddComponent<GameState>();
		sound = new GameObject("SFX").AddComponent<SFX>().GetComponent<AudioSource>();
		new GameObject("Level").AddComponent<Level>();
		Make("MainCamera").AddComponent<Camera>().gameObject.tag = "MainCamera";

		GameObject hudObject = new GameObject("HudManager");
		Camera uiCamera = Make("UICamera", hudObject.transform).AddComponent<Camera>();
		MonoBehaviour[] screens = {
			Make("StartUI", hudObject.transform).AddComponent<StartUI>(),
			Make("CreditsUI", hudObject.transform).AddComponent<CreditsUI>(),
			Make("MiniGameUI", hudObject.transform).AddComponent<MiniGameUI>(),
			Make("CharacterSelectUI", hudObject.transform).AddComponent<CharacterSelectUI>() };
		for (int i = 1; i < screens.Length; i++) screens[i].gameObject.active = false;
		hud = Add<HudManager>(hudObject, h => { h.uiCamera = uiCamera; h.screens = screens; });

		GameObject player = Make("Player");
		Transform[] chain = new Transform[3];
		for (int i = 0; i < chain.Length; i++) chain[i] = Make("DrillChain" + i, player.transform, 0, -20 * (i + 1)).transform;
		Add<Player>(player, p => p.drillChains = chain);

		startupGraphics = Make("StartupGraphics");
		logo = Make("Logo", startupGraphics.transform);
		startupGraphics.AddComponent<StartupGraphics>();
		minigame = Make("Minigame");
		minigame.AddComponent<Minigame>();
		credits = Make("Credits");
		credits.AddComponent<Credits>();
		characterSelect = Make("CharacterSelect");
		characterSelect.AddComponent<CharacterSelect>();
		foreach (GameObject hidden in new[] { minigame, credits, characterSelect }) hidden.SetActiveRecursively(false);
		EngineLoop.Step();
	}

	/// <summary>The material slots that hold a texture.</summary>
	public static string LoadedSlots()
	{
		List<string> loaded = new List<string>();
		for (int i = 0; i < textureManager.materials.Length; i++)
			if (textureManager.materials[i].mainTexture != null) loaded.Add(((MaterialIndex)i).ToString());
		return loaded.Count + " [" + string.Join(" ", loaded) + "]";
	}

	public static string ActiveScreen()
	{
		foreach (MonoBehaviour s in hud.screens)
			if (s.gameObject.active) return s.GetType().Name;
		return "none";
	}

	/// <summary>The graphics select screen: its script on the main camera and the SD and HD choices.</summary>
	public static GameObject BuildGraphicSelect()
	{
		EngineLoop.Clear();
		Application.loadedLevelName = "graphic_select";
		GameObject choices = Make("Choices");
		foreach (string choice in new[] { "SD", "HD" })
			Make(choice, choices.transform, choice == "SD" ? -50 : 50).AddComponent<BoxCollider>().size = new Vector3(40, 40, 40);
		GameObject camera = Make("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().enabled = false;
		Add<GraphicSelect>(camera, g => g.allObjects = choices);
		EngineLoop.Step();
		return choices;
	}

	/// <summary>The screen point that an orthographic camera of size 100 at the origin shows at world x, y.</summary>
	public static Vector3 ScreenPoint(float x, float y)
	{
		float aspect = (float)Screen.width / Screen.height;
		return new Vector3((x / (200 * aspect) + 0.5f) * Screen.width, (y / 200 + 0.5f) * Screen.height, 0);
	}

	/// <summary>Presses at the point for a frame and lets go in the next.</summary>
	public static void Tap(Vector3 screenPoint)
	{
		Input.mousePosition = screenPoint;
		Input.mouseHeld = true;
		EngineLoop.Step();
		Input.mouseHeld = false;
		EngineLoop.Step();
	}

	/// <summary>The objects with this name that are in the scene, shown or hidden.</summary>
	public static List<GameObject> Named(string name)
	{
		return EngineLoop.objects.FindAll(g => g.name == name && !g.destroyed && !g.isAsset);
	}

	/// <summary>How many of the objects with this name are shown.</summary>
	public static int Shown(string name) { return Named(name).FindAll(g => g.active).Count; }

	/// <summary>The components of this type on the scene's objects, shown or hidden.</summary>
	public static List<T> With<T>() where T : Component
	{
		return EngineLoop.objects.FindAll(g => !g.destroyed && !g.isAsset && g.GetComponent<T>() != null).ConvertAll(g => g.GetComponent<T>());
	}

	/// <summary>A booster with its bobbing sprite, as the booster prefab and the pool's init instance are.</summary>
	public static Booster MakeBooster(bool asset, Action<Booster> set = null)
	{
		GameObject go = Make("Booster", null, 0, 0, asset);
		Transform sprite = Make("Sprite", go.transform, 0, 0, asset).transform;
		return Add<Booster>(go, b => { b.sprite = sprite; b.floatSpeed = 4; b.floatDistance = 3; if (set != null) set(b); });
	}

	/// <summary>A track section with its left, middle and right lanes, each with a start cap above and an end cap below.</summary>
	public static TrackSection MakeTrackSection(bool asset)
	{
		GameObject go = Make("TrackSection", null, 0, 0, asset);
		GameObject[] lanes = new GameObject[3], starts = new GameObject[3], endings = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			lanes[i] = Make(new[] { "Left", "Middle", "Right" }[i], go.transform, 40 * (i - 1), 0, asset);
			starts[i] = Make("Start", lanes[i].transform, 0, 50, asset);
			endings[i] = Make("End", lanes[i].transform, 0, -50, asset);
		}
		return Add<TrackSection>(go, t => { t.left = lanes[0]; t.middle = lanes[1]; t.right = lanes[2]; t.starts = starts; t.endings = endings; });
	}

	/// <summary>A rock blob on layer 16 with its BlobCurve edge; set runs before it wakes.</summary>
	public static BlobShape MakeBlob(float x, float y, Action<BlobShape> set)
	{
		GameObject go = Make("Blob", null, x, y);
		go.layer = 16;
		BlobCurve curve = Make("BlobCurve", go.transform).AddComponent<BlobCurve>();
		return Add<BlobShape>(go, b => { b.curve = curve; set(b); });
	}

	/// <summary>
	/// The start scene with the play objects: the prefabs that Resources holds (pickup, bullet, bouncy
	/// icon and each named gold cluster with three nugget markers), the booster, bullet and gold
	/// cluster pools' init instances and the boost burst.
	/// </summary>
	public static void BuildPlay(int boosters = 3)
	{
		BuildStart();
		Resources.Add("Prefabs/Pickup", Make("Pickup", null, 0, 0, true).AddComponent<Pickup>().gameObject);
		Resources.Add("Prefabs/Bullet", Make("Bullet", null, 0, 0, true).AddComponent<Bullet>().gameObject);
		GameObject icon = Make("BouncyIcon", null, 0, 0, true);
		icon.AddComponent<Rigidbody>();
		icon.AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
		Make("Sprite", icon.transform, 0, 0, true).AddComponent<PackedSprite>().animations = new[] { "gold", "boost", "magnet" };
		icon.AddComponent<BouncyIcon>();
		Resources.Add("Prefabs/BouncyIcon", icon);
		foreach (string name in (string[])typeof(GoldCluster).GetField("goldClusterNames", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))
		{
			GameObject cluster = Make(name, null, 0, 0, true);
			for (int i = 0; i < 3; i++) Make("Nugget", cluster.transform, 20 * i - 20, 10 * i, true);
			Resources.Add("GoldClusters/" + name, cluster.AddComponent<GoldCluster>().gameObject);
		}

		Booster booster = MakeBooster(true);
		MakeBooster(false, b => { b.init = true; b.poolSize = boosters; b.prefab = booster.gameObject; });
		Add<Bullet>(Make("Bullets"), b => b.init = true);
		Add<GoldCluster>(Make("GoldClusters"), g => g.selfInit = true);
		GameObject burst = Make("BoostPickupAnim");
		PackedSprite circle = Make("Circle", burst.transform).AddComponent<PackedSprite>(), lines = Make("Lines", burst.transform).AddComponent<PackedSprite>();
		Add<BoostPickupAnim>(burst, a => { a.circle = circle; a.lines = lines; });
		EngineLoop.Step();
	}

	/// <summary>
	/// The track pool's init instance. Its pool and the bouncy icons' list are static and outlive a
	/// scene, so a run adds each once.
	/// </summary>
	public static void AddTrackPool()
	{
		TrackSection track = MakeTrackSection(true);
		Add<TrackSection>(Make("TrackSections"), t => { t.selfInit = true; t.trackSectionPrefabs = new List<UnityEngine.Object> { track.gameObject }; });
		EngineLoop.Step();
	}

	/// <summary>The bouncy icon the scene holds, a copy of the prefab.</summary>
	public static void AddBouncyIcon()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/BouncyIcon")).name = "BouncyIcon";
	}

	/// <summary>The start-of-run consumables under the HUD: three buttons, each an icon sprite with a collider on layer 17 and a count text.</summary>
	public static StartupConsumables AddConsumables()
	{
		StartupConsumables.activeIcons = 0;
		GameObject go = Make("StartupConsumables", hud.transform);
		ConsumableButton[] buttons = new ConsumableButton[3];
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject b = Make("Consumable" + i, go.transform);
			GameObject icon = Make("Icon", b.transform);
			icon.layer = 17;
			icon.AddComponent<BoxCollider>().size = new Vector3(40, 40, 40);
			PackedSprite sprite = icon.AddComponent<PackedSprite>();
			sprite.animations = new[] { "headstart", "super_headstart", "resurrection", "magnet" };
			TextMesh count = Make("Count", b.transform, 0, -25).AddComponent<TextMesh>();
			buttons[i] = Add<ConsumableButton>(b, c => { c.icon = sprite; c.text = count; c.additionals = new Transform[0]; });
		}
		StartupConsumables consumables = Add<StartupConsumables>(go, s => s.icons = buttons);
		EngineLoop.Step();
		return consumables;
	}
}
