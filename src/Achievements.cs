/*
 * Unlocks achievements and submits scores to Play Game Services, and only while the player is
 * signed in. Each GDAchievement value maps to a service ID by its position in the ID array.
 * CheckAchievementsRun reads ObjectiveData.currentRun and keeps some counters across runs in
 * PlayerPrefs. CheckAchievementsTotals tests ObjectiveData.runningTotals and ends with Cloud.Save.
 * Progress achievements pass a percentage, and values below 100 are not sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievements : MonoBehaviour 
{
	static List<GameCenterAchievement> achievements = new List<GameCenterAchievement>();
	
	/// <summary>
	/// Indexed by the integer value of GDAchievement, so the order of these IDs must match the
	/// enum's order; the strings are passed to the service as they are.
	/// </summary>
	static string[] GooglePlaySKU_Array = { "CgkI9vG28IEBEAIQAg",
										 "CgkI9vG28IEBEAIQAw",
										 "CgkI9vG28IEBEAIQBA",
										 "CgkI9vG28IEBEAIQBQ",
										 "CgkI9vG28IEBEAIQBg",
										 "CgkI9vG28IEBEAIQBw",
										 "CgkI9vG28IEBEAIQCA",
										 "CgkI9vG28IEBEAIQCQ",
										 "CgkI9vG28IEBEAIQCg",
										 "CgkI9vG28IEBEAIQCw",
										 "CgkI9vG28IEBEAIQDA",
										 "CgkI9vG28IEBEAIQDQ",
										 "CgkI9vG28IEBEAIQDg",
										 "CgkI9vG28IEBEAIQDw",
										 "CgkI9vG28IEBEAIQEA",
										 "CgkI9vG28IEBEAIQEQ",
										 "CgkI9vG28IEBEAIQEg",
										 "CgkI9vG28IEBEAIQEw",
										 "CgkI9vG28IEBEAIQFA",
										 "CgkI9vG28IEBEAIQFQ",
										 "CgkI9vG28IEBEAIQFg",
										 "CgkI9vG28IEBEAIQFw",
										 "CgkI9vG28IEBEAIQGA",
										 "CgkI9vG28IEBEAIQGQ",
										 "CgkI9vG28IEBEAIQGg",
										 "CgkI9vG28IEBEAIQGw",
										 "CgkI9vG28IEBEAIQHA", 
										 "CgkI9vG28IEBEAIQHQ", 
										 "CgkI9vG28IEBEAIQHg", 
										 "CgkI9vG28IEBEAIQHw", 
										 "CgkI9vG28IEBEAIQIA", 
										 "CgkI9vG28IEBEAIQIQ", 
										 "CgkI9vG28IEBEAIQIg", 
										 "CgkI9vG28IEBEAIQIw", 
										 "CgkI9vG28IEBEAIQJA", 
										 "CgkI9vG28IEBEAIQJQ", 
										 "CgkI9vG28IEBEAIQJg"  };
	
	public static void GetAchievements()
	{
	}
	
	static void AchievementsLoaded(List<GameCenterAchievement> newAchievements)
	{
	}
	
	static int tries = 0;
	static void RetryLoadAchievements(string error)
	{
		LoadAchievementsAgain();
	}
	
	static void LoadAchievementsAgain()
	{
		if (tries++ >= 3)
			return;
		
		
	}
	
	// Unlocks Achievements
	public static bool UnlockAchievement(GDAchievement a)
	{
		// Passes -1, which the two-argument overload treats as an outright unlock rather than a
		// percentage.
		return UnlockAchievement(a, -1);
	}
	
	static string AchievementToSKU(GDAchievement a)
	{
		// Casts the enum to its index; a value past the end of the array throws
		// IndexOutOfRangeException.
		return GooglePlaySKU_Array[(int)a];
	}
	
	public static bool UnlockAchievement(GDAchievement a, float progress)
	{
		string identifier = AchievementToSKU(a);
		
		if (PlayGameServices.isSignedIn())
		{
			// Progress is a percentage: -1, or anything at 100 or more, unlocks. A value such as
			// 50 sends nothing, since partial progress is not reported.
			if (progress == -1)
				PlayGameServices.unlockAchievement(identifier, true);
			else if (progress >= 100)
			    PlayGameServices.unlockAchievement(identifier, true);
		}
		// The result says whether the achievement counts as complete and does not depend on
		// sign-in, so a signed-out player still gets true for 100.
		return (progress >= 100 || progress == -1);
	}

	static GameCenterAchievement FindWithId(string id)
	{
		for(int i = 0; i < achievements.Count; i++)
		{
			if (achievements[i].identifier == id)
				return achievements[i];
		}
		return null;
	}
	
	public static void ShowAchievements()
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showAchievements();
		}
		else
		{
			// When signed out, this starts sign-in instead of showing the list.
			PlayGameServices.authenticate();
		}
	}
	
	
	public static void ReportScore(string leaderboardID, long score)
	{
		if (PlayGameServices.isSignedIn())
		{
			// Scores are dropped when not signed in; nothing is kept to send later.
			PlayGameServices.submitScore(leaderboardID, score);
		}
	}
	
	public static void CheckAchievementsRun ()
	{
		if (ObjectiveData.currentRun.distanceReached >= 3000)
		{
			Achievements.UnlockAchievement(GDAchievement.RUN_3000M);
		}
		
		if (Player.Singleton.selectedWagon == WagonType.RAINBOW)
		{
			// Rainbow distance adds up across runs in PlayerPrefs, and progress is total / 150000
			// * 100. So 75000 stored plus a 0 m run gives 50, and nothing unlocks.
			float distance = 0;
			if (PlayerPrefs.HasKey("rainbowDistance"))
			{
				distance += PlayerPrefs.GetFloat("rainbowDistance");
			}
			distance += ObjectiveData.currentRun.distanceReached;
			Achievements.UnlockAchievement(GDAchievement.RAINBOW_RIDE, distance / 150000 * 100);
			PlayerPrefs.SetFloat("rainbowDistance", distance);
		}
		// Gold for BLIND_FAITH is summed over every run whatever the wagon, and saved before the
		// 3000 check.
		int gold = 0;
		if (PlayerPrefs.HasKey ("blindFaithGold"))
		{
			gold += PlayerPrefs.GetInt("blindFaithGold");
		}
		gold += ObjectiveData.currentRun.goldCollected;
		PlayerPrefs.SetInt("blindFaithGold", gold);
		if (gold >= 3000)
		{
			Achievements.UnlockAchievement(GDAchievement.BLIND_FAITH);
		}
		// Runs checked while the objective screen is in PAUSE mode are left out of the no-hit
		// count and the exact-distance achievements.
		if (ObjectiveScreen.mode != ObjectiveScreenMode.PAUSE)
		{
			if (ObjectiveData.currentRun.wormsHit == 0 && ObjectiveData.currentRun.motherWormHits == 0)
			{
				// Counts runs with no worm or mother-worm hits in total; a run with hits leaves
				// the stored count as it was. The tenth such run unlocks NOT_TASTY.
				int notHit = 0;
				if (PlayerPrefs.HasKey ("gamesNotHitByWorms"))
				{
					notHit += PlayerPrefs.GetInt("gamesNotHitByWorms");
				}
				if (++notHit >= 10)
				{
					Achievements.UnlockAchievement(GDAchievement.NOT_TASTY);
				}
				PlayerPrefs.SetInt("gamesNotHitByWorms", notHit);
			}
			// Distance is truncated, so any value from 666.0 to just below 667 counts.
			if ((int)ObjectiveData.currentRun.distanceReached == 666)
			{
				Achievements.UnlockAchievement(GDAchievement.HELL);
			}
			else if ((int)ObjectiveData.currentRun.distanceReached == 777)
			{
				Achievements.UnlockAchievement(GDAchievement.NUMBER7);
			}
		}
		if (ObjectiveData.currentRun.wormsHit >= 20)
		{
			Achievements.UnlockAchievement(GDAchievement.SHOOT_WORMS);
		}
		if (ObjectiveData.currentRun.goldCollected >= 500)
		{
			Achievements.UnlockAchievement(GDAchievement.RUN_500G);
		}
		if (ObjectiveData.currentRun.goldCollected >= 1000)
		{
			Achievements.UnlockAchievement(GDAchievement.RUN_1000G);
		}
	}

	public static void CheckAchievementsTotals ()
	{
		if (ObjectiveData.runningTotals.distanceReached > 42000)
		{
			Achievements.UnlockAchievement(GDAchievement.TOTAL_42KM);
		}
		
		if (ObjectiveData.runningTotals.distanceReached > 200000)
		{
			Achievements.UnlockAchievement(GDAchievement.TOTAL_200KM);
		}
		
		if (ObjectiveData.runningTotals.goldCollected >= 10000)
		{
			Achievements.UnlockAchievement(GDAchievement.GOLD_RUSH);
		}
		
		if (ObjectiveData.runningTotals.goldCollected >= 5000)
		{
			Achievements.UnlockAchievement(GDAchievement.GOLD_BENEFIT);
		}
		
		if (PlayerPrefs.HasKey("timePlayed"))
		{
			// timePlayed is read as seconds: 1800 gives 50 percent, and 3600 or more unlocks.
			Achievements.UnlockAchievement(GDAchievement.PLAY_HOUR, PlayerPrefs.GetFloat("timePlayed") / 3600 * 100);
		}
										
		// Float division keeps partial progress: 250 pillars gives 50, which is not reported.
		Achievements.UnlockAchievement(GDAchievement.DESTROY_FLAME_PILLARS, ObjectiveData.runningTotals.flamePillarsKilled / 500f * 100f);
		Achievements.UnlockAchievement(GDAchievement.MOTHERWORM_BITE, ObjectiveData.runningTotals.motherWormNearMiss / 80f * 100f);
		
		Cloud.Save();
	}
}
