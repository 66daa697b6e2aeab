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
		GameState.gameState = GState.STARTUP;
		new GameObject("Global").AddComponent<Global>();
		Material[] materials = new Material[38];
		for (int i = 0; i < materials.Length; i++) materials[i] = new Material { name = ((MaterialIndex)i).ToString() };
		textureManager = Add<TextureManager>(new GameObject("TextureManager"), t => { t.materials = materials; t.textureNames = TextureNames(); });
		new GameObject("BlackScreen").AddComponent<BlackScreen>();
		new GameObject("GameState").AddComponent<GameState>();
		new GameObject("SFX").AddComponent<SFX>();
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
}
