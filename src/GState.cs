/*
 * The screens GameState moves between.
 */
public enum GState
{
	STARTUP,
	CHARACTER_SELECT,
	MINIGAME,
	CREDITS,
}
