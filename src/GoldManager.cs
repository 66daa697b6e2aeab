/*
 * Holds the player's gold balance in a static field. The balance is loaded lazily from the Cloud
 * store and written back on every change and on every 600th frame.
 */
using UnityEngine;

/// <summary>
/// Keeps track of the gold the player owns
/// </summary>
public class GoldManager : MonoBehaviour
{
	public GUISkin gSkin;
	
	private static bool	k100Achievement;

	private static bool initialized = false;
	public static bool goldDoubler = false;

	public static CallBack goldChanged = null;

	private static int gold;
	public static int Gold	// Amoint of gold the player currently owns
	{ 
		get
		{
			if(!initialized) InitGold();			
			return gold;
		}

		set
		{
			if(!initialized) InitGold();

			gold = value;
			Cloud.SetInt("gold", gold);

			// k100Achievement is set only when UnlockAchievement returns true, so a failed unlock
			// is retried on each later assignment of 100000 or more.
			if(!k100Achievement && gold >= 100000 && Achievements.UnlockAchievement(GDAchievement.TOTAL_100K_GOLD))
				k100Achievement = true;

			if(goldChanged != null)
				goldChanged.Invoke();
		}
	}
	
	public static int GoldMultiplier
	{
		get
		{
			if(goldDoubler)
				return 2;

			return 1;
		}
	}

	/// <summary>
	/// Loads the stored gold amount and the gold doubler state from the cloud save.
	/// </summary>
	static void InitGold()
	{
		if(initialized)
			return;

		gold = 0;

		if(Cloud.HasKey("gold"))
		{
			gold = Cloud.GetInt("gold");
		}

		if(Cloud.HasKey("golddoubler"))
		{
			// Only the presence of this key matters; its stored value is never read.
			goldDoubler = true;
		}

		initialized = true;
	}

	void Awake()
	{
		InitGold();
	}
	
	void Update()
	{
		// At 60 frames per second, this writes and saves about every 10 seconds.
		if(Time.frameCount % 600 == 0)
		{
			Cloud.SetInt("gold", gold);
			Cloud.Save();
		}
	}
}
