/*
 * Which of the three lanes a track section carries.
 */
public enum TrackPiece
{
	NONE,
	LEFT,
	LEFT_MIDDLE,
	LEFT_RIGHT,
	MIDDLE,
	MIDDLE_RIGHT,
	RIGHT,
	TRIPLE,
}
