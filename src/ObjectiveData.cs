/*
 * Figures of the current run and running totals over all runs, read by Achievements.
 */
public class ObjectiveData
{
	public static ObjectiveData currentRun = new ObjectiveData();
	public static ObjectiveData runningTotals = new ObjectiveData();

	public float distanceReached;
	public int goldCollected;
	public int wormsHit;
	public int motherWormHits;
	public int flamePillarsKilled;
	public int motherWormNearMiss;
}
