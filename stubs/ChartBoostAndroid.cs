/*
 * Stand-in for the Chartboost ad plug-in, an ad service that is not rebuilt here: only the members
 * the game scripts call. It shows no ads; it keeps whether a session is open.
 */
public class ChartBoostAndroid
{
	public static string appId;
	public static bool sessionOpen;

	public static void init(string appId, string appSignature) { ChartBoostAndroid.appId = appId; }
	public static void onStart() { sessionOpen = true; }
	public static void onStop() { sessionOpen = false; }
}
