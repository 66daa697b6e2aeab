/*
 * Tests startup wiring: Global's store and file names, opening and closing the ad session on
 * focus, screen changes through GameState with their texture loading and unloading, TextureManager
 * caching and retry, the TMTest buttons, startup graphics toggling and the graphic select tap. A
 * SetState call shows nothing at once; the new screen is active only after EngineLoop.Run advances
 * time.
 */
using UnityEngine;
using Xunit;

public class StartupTests
{
	/// <summary>
	/// Returns the material in the TextureManager table at the enum's position; a null mainTexture
	/// means that slot is unloaded.
	/// </summary>
	static Material Slot(MaterialIndex i) { return Scene.textureManager.materials[(int)i]; }

	[Fact]
	public void GlobalSetsUpStoreIdFilesAndChartboostSession()
	{
		Scene.BuildStart();
		Assert.IsType<GoogleStoreSystem>(Global.ActiveStore);
		Assert.Empty(((GoogleStoreSystem)Global.ActiveStore).ownedProducts);
		// Repeated reads of the player id give the same value.
		Assert.Equal(Global.GetUniquePlayerID, Global.GetUniquePlayerID);
		Assert.Equal("digsequences", Global.SpawnInfoFile);
		Assert.Equal("specialevents", Global.SpecialInfoFile);
		EngineLoop.Focus(true);
		Assert.True(ChartBoostAndroid.sessionOpen);
		EngineLoop.Focus(false);
		Assert.False(ChartBoostAndroid.sessionOpen);
	}

	[Fact]
	public void SetStateFadesIntoEachScreenAndBack()
	{
		Scene.BuildStart();
		GameState.SetState(GState.CHARACTER_SELECT);
		// Right after SetState the screen is not active yet; running one second lets the change
		// finish.
		Assert.False(Scene.characterSelect.active);
		EngineLoop.Run(1);
		Assert.Equal("CharacterSelectUI", Scene.ActiveScreen());
		Assert.True(Scene.characterSelect.active);
		Assert.False(Player.Singleton.gameObject.active);
		Assert.NotNull(Slot(MaterialIndex.CHARACTER_BLONDE).mainTexture);
		GameState.SetState(GState.STARTUP);
		EngineLoop.Run(1);
		Assert.Equal("StartUI", Scene.ActiveScreen());
		Assert.False(Scene.characterSelect.active);
		Assert.True(Player.Singleton.gameObject.active && Scene.startupGraphics.active);
		// Leaving character select unloads the character texture while the vehicle texture stays
		// loaded.
		Assert.Null(Slot(MaterialIndex.CHARACTER_BLONDE).mainTexture);
		Assert.NotNull(Slot(MaterialIndex.VEHICLES).mainTexture);
	}

	/// <summary>
	/// Each case names a screen whose texture slot must be freed on return to start; the minigame
	/// is tried with and without autoStart.
	/// </summary>
	[Theory]
	[InlineData(GState.CREDITS, false, MaterialIndex.WATERMERK)]
	[InlineData(GState.MINIGAME, false, MaterialIndex.MINIGAME)]
	[InlineData(GState.MINIGAME, true, MaterialIndex.MINIGAME)]
	public void ReturningToStartUndoesTheScreenBeingLeft(GState left, bool autoStart, MaterialIndex freed)
	{
		Scene.BuildStart();
		Minigame.autoStart = autoStart;
		StartUI.autoStart = false;
		GameState.SetState(left);
		EngineLoop.Run(1);
		Assert.NotNull(Slot(freed).mainTexture);
		GameState.SetState(GState.STARTUP);
		EngineLoop.Run(1);
		Assert.Null(Slot(freed).mainTexture);
		Assert.Equal("StartUI", Scene.ActiveScreen());
		Assert.False(Scene.minigame.active || Scene.credits.active);
		// StartUI.autoStart was set false above and ends up equal to Minigame.autoStart.
		Assert.Equal(autoStart, StartUI.autoStart);
		// Only a return from the minigame leaves the double shop icons loaded.
		Assert.Equal(left == GState.MINIGAME, Slot(MaterialIndex.SHOP_ICONS_DOUBLE).mainTexture != null);
	}

	[Fact]
	public void TextureManagerCachesUnloadsAndRetriesAMissingFile()
	{
		Scene.BuildStart();
		TextureManager.Load(MaterialIndex.CAVE);
		Texture first = Slot(MaterialIndex.CAVE).mainTexture;
		Assert.Equal("CAVE", first.name);
		// A second Load keeps the same texture instance instead of loading again.
		TextureManager.Load(MaterialIndex.CAVE);
		Assert.Same(first, Slot(MaterialIndex.CAVE).mainTexture);
		TextureManager.Unload(MaterialIndex.CAVE);
		Assert.Null(Slot(MaterialIndex.CAVE).mainTexture);
		// A path that does not load leaves the slot empty without throwing, and pointing back at
		// the real path makes the next Load succeed.
		TextureManager.ReplaceWith(MaterialIndex.CAVE, "Textures/Missing");
		TextureManager.Load(MaterialIndex.CAVE);
		Assert.Null(Slot(MaterialIndex.CAVE).mainTexture);
		TextureManager.ReplaceWith(MaterialIndex.CAVE, "Textures/CAVE");
		TextureManager.Load(MaterialIndex.CAVE);
		Assert.NotNull(Slot(MaterialIndex.CAVE).mainTexture);
	}

	[Fact]
	public void TextureManagerThrowsBeforeItWakes()
	{
		// After Clear no TextureManager has woken, so both Load and Unload throw UnityException.
		EngineLoop.Clear();
		Assert.Throws<UnityException>(() => TextureManager.Load(MaterialIndex.CAVE));
		Assert.Throws<UnityException>(() => TextureManager.Unload(MaterialIndex.CAVE));
	}

	[Fact]
	public void TMTestButtonsLoadAndUnloadItsSlots()
	{
		Scene.BuildStart();
		new GameObject("TMTest").AddComponent<TMTest>();
		GUILayout.Click("LOAD");
		EngineLoop.Step();
		// After LOAD the string has 21 entries after its first; after UNLOAD and 0.2 s it starts
		// with 0.
		Assert.Equal(21, Scene.LoadedSlots().Split(' ').Length - 1);
		GUILayout.Click("UNLOAD");
		EngineLoop.Run(0.2f);
		Assert.StartsWith("0 ", Scene.LoadedSlots());
	}

	[Fact]
	public void StartupGraphicsHidesAndShowsItsChildren()
	{
		Scene.BuildStart();
		StartupGraphics.Hide();
		Assert.False(Scene.startupGraphics.active || Scene.logo.active);
		StartupGraphics.Show();
		Assert.True(Scene.startupGraphics.active && Scene.logo.active);
	}

	[Theory]
	[InlineData(-50, false)]
	[InlineData(50, true)]
	public void GraphicSelectTapSetsHighresAndLoadsTheCheckLevel(float x, bool highres)
	{
		// The flag starts opposite to the expected result, so the assertion proves the tap set it:
		// x = -50 picks low res, x = 50 high res.
		HighresGraphicReplace.FORCE_HIGHRES = !highres;
		GameObject choices = Scene.BuildGraphicSelect();
		Scene.Tap(Scene.ScreenPoint(x, 0));
		Assert.Equal(highres, HighresGraphicReplace.FORCE_HIGHRES);
		Assert.False(choices.active);
		// The level has not changed straight after the tap; graphics_check loads once 0.1 s has
		// passed.
		Assert.Equal("graphic_select", Application.loadedLevelName);
		EngineLoop.Run(0.1f);
		Assert.Equal("graphics_check", Application.loadedLevelName);
	}

	[Fact]
	public void GraphicSelectTapOnNothingChangesNothing()
	{
		HighresGraphicReplace.FORCE_HIGHRES = false;
		GameObject choices = Scene.BuildGraphicSelect();
		// The point (140, 90) hits neither choice, so nothing changes even after 0.2 s.
		Scene.Tap(Scene.ScreenPoint(140, 90));
		EngineLoop.Run(0.2f);
		Assert.False(HighresGraphicReplace.FORCE_HIGHRES);
		Assert.True(choices.active);
		Assert.Equal("graphic_select", Application.loadedLevelName);
	}
}
