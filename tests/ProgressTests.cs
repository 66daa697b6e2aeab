/*
 * Tests achievement unlocks, score reports, per-run and running-total checks, gold saving and
 * analytics URLs against fakes that the tests read back directly. Each test first calls Fresh,
 * because the PlayGameServices lists, PlayerPrefs and ObjectiveData are static and outlive a
 * single test. Expected unlocks are ordered lists of store ids looked up through Id, so the order
 * in which a check sends them is part of what is asserted.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	/// <summary>
	/// Reads the private static GooglePlaySKU_Array of Achievements by reflection and indexes it
	/// with the enum value, so the enum's integer values must line up with the array positions.
	/// </summary>
	static string Id(GDAchievement a)
	{
		return ((string[])typeof(Achievements).GetField("GooglePlaySKU_Array", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[(int)a];
	}

	/// <summary>
	/// BuildStart runs before DeleteAll, so prefs written while the scene is built are cleared as
	/// well; the directory is created so later saves to persistentDataPath have a folder.
	/// </summary>
	static void Fresh(bool signedIn)
	{
		Scene.BuildStart();
		PlayerPrefs.DeleteAll();
		Directory.CreateDirectory(Application.persistentDataPath);
		PlayGameServices.signedIn = signedIn;
		PlayGameServices.unlocked.Clear();
		PlayGameServices.scores.Clear();
		PlayGameServices.listsShown = 0;
		ObjectiveData.currentRun = new ObjectiveData();
		ObjectiveData.runningTotals = new ObjectiveData();
		// START mode keeps CheckAchievementsRun from treating the run as paused, which would skip
		// some of its checks.
		ObjectiveScreen.mode = ObjectiveScreenMode.START;
	}

	[Fact]
	public void UnlockSendsOnlyFinishedAchievementsWhenSignedIn()
	{
		Fresh(true);
		Assert.True(Achievements.UnlockAchievement(GDAchievement.HELL));
		// The call without a progress argument returns true like the call at 100, while 50 returns
		// false and sends nothing.
		Assert.False(Achievements.UnlockAchievement(GDAchievement.NUMBER7, 50));
		Assert.True(Achievements.UnlockAchievement(GDAchievement.PLAY_HOUR, 100));
		Assert.Equal(new[] { Id(GDAchievement.HELL), Id(GDAchievement.PLAY_HOUR) }, PlayGameServices.unlocked);
	}

	[Fact]
	public void SignedOutSendsNothingButReturnsTheSame()
	{
		Fresh(false);
		// Return values follow progress even when signed out: 100 gives true and 50 gives false.
		Assert.True(Achievements.UnlockAchievement(GDAchievement.HELL, 100));
		Assert.False(Achievements.UnlockAchievement(GDAchievement.HELL, 50));
		Achievements.ReportScore("distance", 42);
		Assert.Empty(PlayGameServices.unlocked);
		Assert.Empty(PlayGameServices.scores);
		Achievements.ShowAchievements();
		Assert.Equal(0, PlayGameServices.listsShown);
		// The first ShowAchievements while signed out shows no list but leaves the service signed
		// in, so the next ShowAchievements and score report both reach it.
		Assert.True(PlayGameServices.isSignedIn());
		Achievements.ShowAchievements();
		Achievements.ReportScore("distance", 42);
		Assert.Equal(1, PlayGameServices.listsShown);
		Assert.Equal(new[] { "distance=42" }, PlayGameServices.scores);
	}

	[Fact]
	public void RunCheckReadsTheRunAndItsCountersAcrossRuns()
	{
		Fresh(true);
		Player.Singleton.selectedWagon = WagonType.RAINBOW;
		ObjectiveData.currentRun.distanceReached = 3000;
		ObjectiveData.currentRun.goldCollected = 1000;
		ObjectiveData.currentRun.wormsHit = 20;
		// A 3000 m run with the rainbow wagon, 1000 gold and 20 worms hit sends these four ids and
		// stores the distance under the rainbowDistance key.
		Achievements.CheckAchievementsRun();
		Assert.Equal(new[] { Id(GDAchievement.RUN_3000M), Id(GDAchievement.SHOOT_WORMS), Id(GDAchievement.RUN_500G), Id(GDAchievement.RUN_1000G) }, PlayGameServices.unlocked);
		Assert.Equal(3000f, PlayerPrefs.GetFloat("rainbowDistance"));
		// Cleared so the next assertion sees only the second run; RUN_500G and RUN_1000G show up
		// again there, so unlocks are re-sent on every run.
		PlayGameServices.unlocked.Clear();
		ObjectiveData.currentRun = new ObjectiveData { distanceReached = 666.9f, goldCollected = 2000 };
		PlayerPrefs.SetInt("gamesNotHitByWorms", 9);
		// A distance of 666.9 still counts for HELL, and with no worms hit the counter goes from 9
		// to 10 while BLIND_FAITH and NOT_TASTY unlock.
		Achievements.CheckAchievementsRun();
		Assert.Equal(new[] { Id(GDAchievement.BLIND_FAITH), Id(GDAchievement.NOT_TASTY), Id(GDAchievement.HELL), Id(GDAchievement.RUN_500G), Id(GDAchievement.RUN_1000G) }, PlayGameServices.unlocked);
		Assert.Equal(10, PlayerPrefs.GetInt("gamesNotHitByWorms"));
	}

	[Fact]
	public void PausedRunIsLeftOutOfNoHitAndExactDistance()
	{
		Fresh(true);
		// In PAUSE mode even a 777 m run unlocks nothing, and the no-hit counter key is never
		// written.
		ObjectiveScreen.mode = ObjectiveScreenMode.PAUSE;
		ObjectiveData.currentRun.distanceReached = 777;
		Achievements.CheckAchievementsRun();
		Assert.Empty(PlayGameServices.unlocked);
		Assert.False(PlayerPrefs.HasKey("gamesNotHitByWorms"));
	}

	[Fact]
	public void TotalsCheckUnlocksTotalsAndSaves()
	{
		Fresh(true);
		// The file is deleted first, so its presence afterwards shows that CheckAchievementsTotals
		// saved the prefs.
		File.Delete(Path.Combine(Application.persistentDataPath, "playerprefs.txt"));
		ObjectiveData.runningTotals = new ObjectiveData { distanceReached = 42001, goldCollected = 5000, flamePillarsKilled = 250, motherWormNearMiss = 80 };
		PlayerPrefs.SetFloat("timePlayed", 3600);
		Achievements.CheckAchievementsTotals();
		Assert.Equal(new[] { Id(GDAchievement.TOTAL_42KM), Id(GDAchievement.GOLD_BENEFIT), Id(GDAchievement.PLAY_HOUR), Id(GDAchievement.MOTHERWORM_BITE) }, PlayGameServices.unlocked);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "playerprefs.txt")));
	}

	/// <summary>
	/// Sets a static GoldManager field by name, public or not, so flags left over from earlier
	/// tests can be reset.
	/// </summary>
	static void SetGoldManager(string field, object value)
	{
		typeof(GoldManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
	}

	[Fact]
	public void GoldLoadsOnceFromCloudAndWritesEveryChangeBack()
	{
		Fresh(true);
		// With these flags cleared, the new component loads gold from Cloud again and the 100k
		// achievement can fire.
		SetGoldManager("initialized", false);
		SetGoldManager("k100Achievement", false);
		SetGoldManager("goldDoubler", false);
		Cloud.SetInt("gold", 99000);
		Cloud.SetInt("golddoubler", 0);
		int announced = 0;
		GoldManager.goldChanged = () => announced++;
		new GameObject("GoldManager").AddComponent<GoldManager>();
		// This change after the component starts does not alter Gold, which shows the value is
		// read only once.
		Cloud.SetInt("gold", 5);
		Assert.Equal(99000, GoldManager.Gold);
		Assert.Equal(2, GoldManager.GoldMultiplier);
		// Since 99000 + 1000 = 100000, the sum is written back to Cloud, goldChanged fires once
		// and TOTAL_100K_GOLD unlocks; the next change does not send it again.
		GoldManager.Gold += 1000;
		Assert.Equal(100000, Cloud.GetInt("gold"));
		Assert.Equal(1, announced);
		Assert.Equal(new[] { Id(GDAchievement.TOTAL_100K_GOLD) }, PlayGameServices.unlocked);
		GoldManager.Gold += 1;
		Assert.Single(PlayGameServices.unlocked);
		// The handler is static, so it is cleared to keep later tests from incrementing this
		// local.
		GoldManager.goldChanged = null;
	}

	[Fact]
	public void GoldIsSavedEverySixHundredthFrame()
	{
		Fresh(true);
		new GameObject("GoldManager").AddComponent<GoldManager>();
		GoldManager.Gold = 321;
		string file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		File.Delete(file);
		// Steps up to frame 599 whatever number of frames setup already used; the save happens on
		// the step onto frame 600.
		EngineLoop.Steps(599 - Time.frameCount);
		Assert.False(File.Exists(file));
		EngineLoop.Step();
		Assert.Contains("gold\t321", File.ReadAllText(file));
	}

	/// <summary>
	/// With category and action present, utme holds both plus label and value; an empty label drops
	/// label and value; an empty action drops utme and the event type.
	/// </summary>
	[Theory]
	[InlineData("Shop", "Buy", "Cart", 3, "utme=5(Shop*Buy*Cart)(3)")]
	[InlineData("Shop", "Buy", "", 3, "utme=5(Shop*Buy)")]
	[InlineData("Shop", "", "Cart", 3, null)]
	public void EventFieldsNeedCategoryAndAction(string category, string action, string label, int value, string utme)
	{
		WWW.requests.Clear();
		GoogleAnalyticsHelper.Settings("UA-1", "game.example");
		GoogleAnalyticsHelper.LogEvent("Menu", category, action, label, value);
		string url = WWW.requests[0];
		Assert.StartsWith("http://www.google-analytics.com/__utm.gif?", url);
		Assert.Contains("utmac=UA-1", url);
		Assert.Contains("utmhn=game.example", url);
		Assert.Contains("utmp=Menu", url);
		if (utme == null) Assert.DoesNotContain("utme=", url);
		else Assert.Contains(utme + "&", url + "&");
		Assert.Equal(utme != null, url.Contains("utmt=event"));
	}

	[Fact]
	public void EmptyDomainSendsNothing()
	{
		WWW.requests.Clear();
		// With an empty domain, LogPage makes no request.
		GoogleAnalyticsHelper.Settings("UA-1", "");
		GoogleAnalyticsHelper.LogPage("Menu");
		Assert.Empty(WWW.requests);
	}
}
