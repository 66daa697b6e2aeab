/*
 * Tests the startup consumable icons, text wrapping and measuring, timers, the special-info
 * editor's save and load, and the animation test component. Consumables builds a scene with boost
 * state reset, and Editor seeds two SpecialInfo entries after deleting the target file, so each
 * test starts from known state. Logged captures Console output so messages that are only printed
 * can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	/// <summary>
	/// Each name gets a Cloud count of 2 before it is added, which is why the icons show "2".
	/// </summary>
	static StartupConsumables Consumables(params string[] names)
	{
		Scene.BuildStart();
		PauseManager.Paused = false;
		Player.Singleton.magnet = false;
		Ground.skipDistance = 0;
		StartupConsumables consumables = Scene.AddConsumables();
		foreach (string name in names)
		{
			Cloud.SetInt(name, 2);
			StartupConsumables.AddConsumable(name);
		}
		return consumables;
	}

	[Fact]
	public void TappedConsumableFiresItsBoostAndHidesAll()
	{
		StartupConsumables c = Consumables("headstart", "magnet");
		// Two icons sit at x = -45 and 45 and y = -20; x is rounded to 3 places to hide float
		// error.
		Assert.Equal(new[] { -45f, 45f }, Array.ConvertAll(c.icons[..2], i => (float)Math.Round(i.transform.position.x, 3)));
		Assert.Equal(-20f, c.icons[1].transform.position.y, 3);
		Assert.Equal("2", c.icons[1].text.text);
		// Tapping the magnet icon at (45, -20) turns on the magnet but not headstart, whose skip
		// distance stays 0, and then hides every icon.
		Scene.Tap(Scene.ScreenPoint(45, -20));
		Assert.True(Player.Singleton.magnet);
		Assert.Equal(0f, Ground.skipDistance);
		Assert.Equal(0, StartupConsumables.activeIcons);
		Assert.False(c.icons[0].gameObject.active || c.icons[1].gameObject.active);
	}

	[Fact]
	public void TapOnNoIconFiresNothing()
	{
		StartupConsumables c = Consumables("headstart");
		// (0, 80) misses the icon, so nothing fires and it stays active.
		Scene.Tap(Scene.ScreenPoint(0, 80));
		Assert.Equal(0f, Ground.skipDistance);
		Assert.Equal(1, StartupConsumables.activeIcons);
	}

	[Fact]
	public void CountdownSlidesIconsUpThenHides()
	{
		StartupConsumables c = Consumables("resurrection");
		// After 2.75 s the icon has risen from -20 into 0..230; 0.35 s more and it is hidden.
		EngineLoop.Run(2.75f);
		Assert.InRange(c.icons[0].transform.position.y, 0, 230);
		EngineLoop.Run(0.35f);
		Assert.Equal(0, StartupConsumables.activeIcons);
		Assert.False(c.icons[0].gameObject.active);
	}

	[Fact]
	public void PauseHoldsTheCountdown()
	{
		StartupConsumables c = Consumables("super_headstart");
		// While paused, five seconds pass with the icon still active and still at y = -20.
		PauseManager.Paused = true;
		EngineLoop.Run(5);
		Assert.Equal(1, StartupConsumables.activeIcons);
		Assert.Equal(-20f, c.icons[0].transform.position.y, 3);
		// Paused is static and would otherwise carry into later tests.
		PauseManager.Paused = false;
	}

	[Fact]
	public void DestroyedConsumablesLeaveThePoolResets()
	{
		StartupConsumables c = Consumables("magnet");
		UnityEngine.Object.Destroy(c.gameObject);
		// The step lets the destroy take effect before resetPools is checked.
		EngineLoop.Step();
		Assert.Null(PoolManager.resetPools);
	}

	[Fact]
	public void WrapBreaksByMeasuredWidthAndLeavesObjectHidden()
	{
		EngineLoop.Clear();
		TextMesh mesh = new GameObject("Text").AddComponent<TextMesh>();
		mesh.gameObject.active = false;
		// Each word keeps its trailing space, including the last one, and the object that was
		// inactive stays inactive.
		StringUtils.SetTextWordWrapped(mesh, new TextSize(mesh), "one two three four five six", 12);
		Assert.Equal("one two three \nfour five six ", mesh.text);
		Assert.False(mesh.gameObject.active);
	}

	[Fact]
	public void TextSizeMeasuresEachCharacterOnceAndKeepsTheText()
	{
		EngineLoop.Clear();
		TextMesh mesh = new GameObject("Text").AddComponent<TextMesh>();
		mesh.text = "kept";
		TextSize size = new TextSize(mesh);
		// Four characters at the default size measure 4; after characterSize becomes 2 the same
		// string still measures 4 because those widths are kept, while the new "b" measures 2.
		Assert.Equal(4f, size.GetTextWidth("aA a"));
		mesh.characterSize = 2;
		Assert.Equal(4f, size.GetTextWidth("aA a"));
		Assert.Equal(2f, size.GetTextWidth("b"));
		// Measuring leaves the mesh text as it was.
		Assert.Equal("kept", mesh.text);
	}

	[Fact]
	public void OneShotTimerFiresOnceAndLoopingTimerRepeats()
	{
		EngineLoop.Clear();
		List<string> fired = new List<string>();
		Timer once = TimerManager.Create(() => fired.Add("once"), 1, 1, true, false);
		Timer loop = TimerManager.Create(() => fired.Add("loop"), 0.5f, 0.5f, true, true);
		// Over 2.1 s the one-shot fires once and the 0.5 s loop fires at 0.5, 1.0, 1.5 and 2.0,
		// four times; both timers share one TimerManager object.
		EngineLoop.Run(2.1f);
		Assert.Single(fired.FindAll(f => f == "once"));
		Assert.Equal(4, fired.FindAll(f => f == "loop").Count);
		Assert.False(once.Running);
		Assert.True(loop.Running);
		Assert.Single(Scene.Named("TimerManager"));
	}

	[Fact]
	public void PausedTimerWaitsAndStoppedTimerEnds()
	{
		EngineLoop.Clear();
		int fired = 0;
		Timer t = TimerManager.Create(() => fired++, 1, 1, true, true);
		EngineLoop.Run(0.5f);
		// Paused at 0.5 s of 1 s, it does not fire in 2 s; after Continue, 0.6 s more crosses the
		// 1 s mark and it fires once.
		t.Pause();
		EngineLoop.Run(2);
		Assert.Equal(0, fired);
		t.Continue();
		EngineLoop.Run(0.6f);
		Assert.Equal(1, fired);
		// Continue after Stop does not restart it.
		t.Stop();
		t.Continue();
		EngineLoop.Run(2);
		Assert.Equal(1, fired);
	}

	static SpecialInfoEditor Editor(string name)
	{
		EngineLoop.Clear();
		Directory.CreateDirectory(Application.streamingAssetsPath + "/SpecialInfo");
		File.Delete(Application.streamingAssetsPath + "/SpecialInfo/" + name + ".txt");
		SpecialInfoEditor editor = new GameObject("SpecialInfoEditor").AddComponent<SpecialInfoEditor>();
		editor.specialInfo = new[] { new SpecialInfo { name = "Gold rush", mode = SpecialMode.GOLD, length = 300 }, new SpecialInfo { name = "Speed run", mode = SpecialMode.BOOST, obstacleChance = 0.25f } };
		return editor;
	}

	/// <summary>
	/// Console.Out is restored in finally, even if the action throws.
	/// </summary>
	static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	[Fact]
	public void SpecialInfoSavesClearsAndLoadsBack()
	{
		SpecialInfoEditor editor = Editor("test");
		editor.Save("test", false);
		// Clear(true) empties specialInfo and writes autosave.txt; Load then brings back names,
		// mode and obstacleChance.
		editor.Clear(true);
		Assert.Null(editor.specialInfo);
		Assert.True(File.Exists(Application.streamingAssetsPath + "/SpecialInfo/autosave.txt"));
		editor.Load("test");
		Assert.Equal(new[] { "Gold rush", "Speed run" }, Array.ConvertAll(editor.specialInfo, s => s.name));
		Assert.Equal(SpecialMode.BOOST, editor.specialInfo[1].mode);
		Assert.Equal(0.25f, editor.specialInfo[1].obstacleChance);
	}

	[Fact]
	public void SpecialInfoSaveKeepsAnExistingFileUnlessOverwrite()
	{
		SpecialInfoEditor editor = Editor("kept");
		editor.Save("kept", false);
		editor.specialInfo = new SpecialInfo[0];
		// A second save without overwrite only logs "File already exists", so the file still holds
		// two entries; with overwrite the empty array replaces them.
		Assert.Contains("File already exists", Logged(() => editor.Save("kept", false)));
		editor.Load("kept");
		Assert.Equal(2, editor.specialInfo.Length);
		editor.specialInfo = new SpecialInfo[0];
		editor.Save("kept", true);
		editor.Load("kept");
		Assert.Empty(editor.specialInfo);
	}

	[Fact]
	public void SpecialInfoBinderRefusesOtherTypes()
	{
		SpecialInfoEditor editor = Editor("other");
		using (FileStream other = File.Create(Application.streamingAssetsPath + "/SpecialInfo/other.txt"))
			new BinaryFormatter().Serialize(other, new List<string> { "not a setting" });
		Assert.Contains("Unexpected type", Logged(() => editor.Load("other")));
		Assert.Equal(2, editor.specialInfo.Length);
	}

	[Fact]
	public void AnimationTestPlaysTheNamedAnimation()
	{
		EngineLoop.Clear();
		GameObject go = new GameObject("Sprite");
		PackedSprite sprite = go.AddComponent<PackedSprite>();
		sprite.animations = new[] { "idle", "drill" };
		AnimationTest test = go.AddComponent<AnimationTest>();
		test.sprite = sprite;
		test.anim = "drill";
		EngineLoop.Step();
		// Before the click the shown items are -1 and False; after Play they become 1 and True.
		Assert.Equal(new[] { "[Play]", "-1", "False" }, GUILayout.shown);
		GUILayout.Click("Play");
		EngineLoop.Step();
		Assert.Equal(new[] { "[Play]", "1", "True" }, GUILayout.shown);
	}
}
