/*
 * A rock blob setting: how many points it has and the range of their distances from the centre.
 */
[System.Serializable]
public class BlackRockShapes
{
	public int numberOfPoints;
	public float minimumDistance;
	public float maximumDistance;
}
