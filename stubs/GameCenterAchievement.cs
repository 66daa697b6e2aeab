/*
 * Stand-in for the game-services plug-in's achievement record: only the member the game scripts read.
 */
public class GameCenterAchievement
{
	public string identifier;
}
