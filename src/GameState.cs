/*
 * Drives screen changes between the start, character-select, minigame and credits screens.
 * SetState picks one static transition method by target state, and for STARTUP also by the state
 * being left, hands it to BlackScreen.Fade and records the new state. Each transition method swaps
 * the visible objects and the active UI screen, unloads and loads texture sets through
 * TextureManager, and ends with BlackScreen.Continue. The character-select and credits transitions
 * come in mirrored pairs, so what one loads the other unloads.
 */
using System;
using UnityEngine;

public class GameState : MonoBehaviour
{
	/// <summary>
	/// Changed only by SetState, whose STARTUP branch reads this value to know which screen is
	/// being left.
	/// </summary>
	public static GState gameState = GState.STARTUP;

	/// <summary>
	/// The chosen transition is passed as a callback and runs when BlackScreen.Fade invokes it. A
	/// state with no case here starts no fade but is still recorded.
	/// </summary>
	public static void SetState(GState newState)
	{
		switch(newState)
		{
		case GState.CHARACTER_SELECT:
			BlackScreen.Fade(StartToChar);
			break;
		// Returning to the start screen depends on the screen being left. Credits and minigame
		// have their own teardown. Every other state, including CHARACTER_SELECT and STARTUP
		// itself, falls through to CharToStartup.
		case GState.STARTUP:
			if(gameState == GState.CREDITS)
			{
				BlackScreen.Fade(CreditsToStart);
			}
			else if(gameState == GState.MINIGAME)
			{
				// Minigame.autoStart decides whether the start screen is told to auto-start; only
				// MiniToStartAuto sets StartUI.autoStart.
				if(Minigame.autoStart)
					BlackScreen.Fade(MiniToStartAuto);
				else
					BlackScreen.Fade(MiniToStart);
			}
			else
			{
				BlackScreen.Fade(CharToStartup);
			}
			break;
		case GState.MINIGAME:
			BlackScreen.Fade(StartToMini);
			break;
		case GState.CREDITS:
			BlackScreen.Fade(StartToCredits);
			break;
		}
		
		// Assigned after the switch because the STARTUP case compares against the state being
		// left. For example, when leaving MINIGAME, gameState is still MINIGAME while the case is
		// chosen.
		gameState = newState;
	}
	
	/// <summary>
	/// Leaves the minigame for the start screen: it hides the minigame, shows the start objects,
	/// frees the minigame textures and then reloads the start-screen texture set.
	/// </summary>
	static void MiniToStart()
	{
		Minigame.Hide();
		HudManager.ActivateUIScreen(typeof(StartUI));
		StartupGraphics.Show();
		Player.Singleton.Show();

		TextureManager.Unload(MaterialIndex.MINIGAME);
		TextureManager.Unload(MaterialIndex.SHOP_ICONS_DOUBLE);
		// UnloadUnusedAssets and GC.Collect run between unloading and loading, so memory held by
		// the minigame textures can be reclaimed before the large start-screen set loads.
		Resources.UnloadUnusedAssets();
		GC.Collect();

		TextureManager.Load(MaterialIndex.UI_MAINPAGE);
		TextureManager.Load(MaterialIndex.UI_INGAME);
		TextureManager.Load(MaterialIndex.SIDE_MOUNTAINS);
		TextureManager.Load(MaterialIndex.BASEPROPS);
		TextureManager.Load(MaterialIndex.BASEPROPS_DOUBLE);
		TextureManager.Load(MaterialIndex.BASEPROPS_ADDITIVE);
		TextureManager.Load(MaterialIndex.CHARACTER_FACES);
		TextureManager.Load(MaterialIndex.CHARACTER_FACES_DOUBLE);
		TextureManager.Load(MaterialIndex.CAVE);
		TextureManager.Load(MaterialIndex.ENEMIES);
		TextureManager.Load(MaterialIndex.MOTHER_WORM);
		TextureManager.Load(MaterialIndex.SPECIAL_PICKUP);
		TextureManager.Load(MaterialIndex.DRILL_PARTICLES);
		TextureManager.Load(MaterialIndex.VEHICLES);
		TextureManager.Load(MaterialIndex.VEHICLES_COLORIZED);
		TextureManager.Load(MaterialIndex.SHOP_ICONS);
		TextureManager.Load(MaterialIndex.SHOP_ICONS_DOUBLE);
		TextureManager.Load(MaterialIndex.BLACKBARS);
		TextureManager.Load(MaterialIndex.SCORE_SCREEN);
		TextureManager.Load(MaterialIndex.MAGNET_ANIMATION);
		TextureManager.Load(MaterialIndex.WORM_WARNING);

		// Every transition method ends with this call, after all showing, hiding and texture
		// loading is done.
		BlackScreen.Continue();
	}
	
	/// <summary>
	/// Paired with CreditsToStart, which undoes each step, so WATERMERK is loaded only while the
	/// credits are shown.
	/// </summary>
	static void StartToCredits()
	{
		TextureManager.Load(MaterialIndex.WATERMERK);

		HudManager.ActivateUIScreen(typeof(CreditsUI));
		Player.Singleton.Hide();
		StartupGraphics.Hide();
		Credits.Show();

		BlackScreen.Continue();
	}

	static void CreditsToStart()
	{
		Credits.Hide();
		HudManager.ActivateUIScreen(typeof(StartUI));
		Player.Singleton.Show();
		StartupGraphics.Show();

		TextureManager.Unload(MaterialIndex.WATERMERK);

		BlackScreen.Continue();
	}

	/// <summary>
	/// Same as MiniToStart, except that it sets StartUI.autoStart before StartUI is activated.
	/// </summary>
	static void MiniToStartAuto()
	{
		Minigame.Hide();
		StartUI.autoStart = true;
		HudManager.ActivateUIScreen(typeof(StartUI));
		StartupGraphics.Show();
		Player.Singleton.Show();
		
		TextureManager.Unload(MaterialIndex.MINIGAME);
		TextureManager.Unload(MaterialIndex.SHOP_ICONS_DOUBLE);
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		TextureManager.Load(MaterialIndex.UI_MAINPAGE);
		TextureManager.Load(MaterialIndex.UI_INGAME);
		TextureManager.Load(MaterialIndex.SIDE_MOUNTAINS);
		TextureManager.Load(MaterialIndex.BASEPROPS);
		TextureManager.Load(MaterialIndex.BASEPROPS_DOUBLE);
		TextureManager.Load(MaterialIndex.BASEPROPS_ADDITIVE);
		TextureManager.Load(MaterialIndex.CHARACTER_FACES);
		TextureManager.Load(MaterialIndex.CHARACTER_FACES_DOUBLE);
		TextureManager.Load(MaterialIndex.CAVE);
		TextureManager.Load(MaterialIndex.ENEMIES);
		TextureManager.Load(MaterialIndex.MOTHER_WORM);
		TextureManager.Load(MaterialIndex.SPECIAL_PICKUP);
		TextureManager.Load(MaterialIndex.DRILL_PARTICLES);
		TextureManager.Load(MaterialIndex.VEHICLES);
		TextureManager.Load(MaterialIndex.VEHICLES_COLORIZED);
		TextureManager.Load(MaterialIndex.SHOP_ICONS);
		TextureManager.Load(MaterialIndex.SHOP_ICONS_DOUBLE);
		TextureManager.Load(MaterialIndex.BLACKBARS);
		TextureManager.Load(MaterialIndex.SCORE_SCREEN);
		TextureManager.Load(MaterialIndex.MAGNET_ANIMATION);
		TextureManager.Load(MaterialIndex.WORM_WARNING);

		BlackScreen.Continue();
	}
	
	/// <summary>
	/// Loads the minigame textures before showing the minigame and unloads nothing, so the
	/// start-screen set stays loaded during the minigame.
	/// </summary>
	static void StartToMini()
	{
		TextureManager.Load(MaterialIndex.MINIGAME);
		TextureManager.Load(MaterialIndex.MINIGAME_TEXT);

		TextureManager.Load(MaterialIndex.SHOP_ICONS);
		TextureManager.Load(MaterialIndex.SHOP_ICONS_DOUBLE);
		TextureManager.Load(MaterialIndex.UI_INGAME);

		Minigame.Show();
		HudManager.ActivateUIScreen(typeof(MiniGameUI));
		Player.Singleton.Hide();
		StartupGraphics.Hide();

		BlackScreen.Continue();
	}
	
	/// <summary>
	/// Inverse of StartToChar: it unloads the five character-select textures and loads the same 21
	/// start-screen sets that StartToChar unloads, in the same order.
	/// </summary>
	static void CharToStartup()
	{
		TextureManager.Unload(MaterialIndex.CHARACTER_SELECT);
		TextureManager.Unload(MaterialIndex.CHARACTER_SELECT_ADDITIVE);
		TextureManager.Unload(MaterialIndex.CHARACTER_BLONDE);
		TextureManager.Unload(MaterialIndex.CHARACTER_REDHEAD);
		TextureManager.Unload(MaterialIndex.CHARACTER_RICHDUDE);

		TextureManager.Load(MaterialIndex.UI_MAINPAGE);
		TextureManager.Load(MaterialIndex.UI_INGAME);
		TextureManager.Load(MaterialIndex.SIDE_MOUNTAINS);
		TextureManager.Load(MaterialIndex.BASEPROPS);
		TextureManager.Load(MaterialIndex.BASEPROPS_DOUBLE);
		TextureManager.Load(MaterialIndex.BASEPROPS_ADDITIVE);
		TextureManager.Load(MaterialIndex.CHARACTER_FACES);
		TextureManager.Load(MaterialIndex.CHARACTER_FACES_DOUBLE);
		TextureManager.Load(MaterialIndex.CAVE);
		TextureManager.Load(MaterialIndex.ENEMIES);
		TextureManager.Load(MaterialIndex.MOTHER_WORM);
		TextureManager.Load(MaterialIndex.SPECIAL_PICKUP);
		TextureManager.Load(MaterialIndex.DRILL_PARTICLES);
		TextureManager.Load(MaterialIndex.VEHICLES);
		TextureManager.Load(MaterialIndex.VEHICLES_COLORIZED);
		TextureManager.Load(MaterialIndex.SHOP_ICONS);
		TextureManager.Load(MaterialIndex.SHOP_ICONS_DOUBLE);
		TextureManager.Load(MaterialIndex.BLACKBARS);
		TextureManager.Load(MaterialIndex.MINIGAME_TEXT);
		TextureManager.Load(MaterialIndex.MAGNET_ANIMATION);
		TextureManager.Load(MaterialIndex.WORM_WARNING);

		CharacterSelect.Hide();
		StartupGraphics.Show();
		Player.Singleton.Show();
		HudManager.ActivateUIScreen(typeof(StartUI));
		
		BlackScreen.Continue();
	}
	
	static void Unload()
	{
		Resources.UnloadUnusedAssets();
		BlackScreen.Continue();
	}

	/// <summary>
	/// Frees the whole start-screen texture set before loading the character-select textures, so
	/// the two sets are not held at once. Any texture added to this list must also be loaded again
	/// in CharToStartup.
	/// </summary>
	static void StartToChar()
	{
		TextureManager.Unload(MaterialIndex.UI_MAINPAGE);
		TextureManager.Unload(MaterialIndex.UI_INGAME);
		TextureManager.Unload(MaterialIndex.SIDE_MOUNTAINS);
		TextureManager.Unload(MaterialIndex.BASEPROPS);
		TextureManager.Unload(MaterialIndex.BASEPROPS_DOUBLE);
		TextureManager.Unload(MaterialIndex.BASEPROPS_ADDITIVE);
		TextureManager.Unload(MaterialIndex.CHARACTER_FACES);
		TextureManager.Unload(MaterialIndex.CHARACTER_FACES_DOUBLE);
		TextureManager.Unload(MaterialIndex.CAVE);
		TextureManager.Unload(MaterialIndex.ENEMIES);
		TextureManager.Unload(MaterialIndex.MOTHER_WORM);
		TextureManager.Unload(MaterialIndex.SPECIAL_PICKUP);
		TextureManager.Unload(MaterialIndex.DRILL_PARTICLES);
		TextureManager.Unload(MaterialIndex.VEHICLES);
		TextureManager.Unload(MaterialIndex.VEHICLES_COLORIZED);
		TextureManager.Unload(MaterialIndex.SHOP_ICONS);
		TextureManager.Unload(MaterialIndex.SHOP_ICONS_DOUBLE);
		TextureManager.Unload(MaterialIndex.BLACKBARS);
		TextureManager.Unload(MaterialIndex.MINIGAME_TEXT);
		TextureManager.Unload(MaterialIndex.MAGNET_ANIMATION);
		TextureManager.Unload(MaterialIndex.WORM_WARNING);
		
		TextureManager.Load(MaterialIndex.CHARACTER_SELECT);
		TextureManager.Load(MaterialIndex.CHARACTER_SELECT_ADDITIVE);
		TextureManager.Load(MaterialIndex.CHARACTER_BLONDE);
		TextureManager.Load(MaterialIndex.CHARACTER_REDHEAD);
		TextureManager.Load(MaterialIndex.CHARACTER_RICHDUDE);
		CharacterSelect.Show();
		HudManager.ActivateUIScreen(typeof(CharacterSelectUI));
		Player.Singleton.Hide();
		StartupGraphics.Hide();
		BlackScreen.Continue();
	}
}
