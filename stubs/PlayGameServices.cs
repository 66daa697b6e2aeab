/*
 * Stand-in for the Play Game Services plug-in, a sign-in service that is not rebuilt here: only the
 * members the game scripts call. The player is signed out until authenticate; what is sent is kept.
 */
using System.Collections.Generic;

public class PlayGameServices
{
	public static bool signedIn;
	public static List<string> unlocked = new List<string>();
	public static List<string> scores = new List<string>();
	public static int listsShown;

	public static bool isSignedIn() { return signedIn; }
	public static void authenticate() { signedIn = true; }
	public static void unlockAchievement(string id, bool showsCompletionNotification) { unlocked.Add(id); }
	public static void showAchievements() { listsShown++; }
	public static void submitScore(string leaderboardId, long score) { scores.Add(leaderboardId + "=" + score); }
}
