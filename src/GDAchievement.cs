/*
 * The game's achievements; each value is its position in Achievements' ID array.
 */
public enum GDAchievement
{
	RUN_3000M,
	RUN_500G,
	RUN_1000G,
	SHOOT_WORMS,
	MOTHERWORM_BITE,
	RAINBOW_RIDE,
	PLAY_HOUR,
	NUMBER7,
	BLIND_FAITH,
	NOT_TASTY,
	HELL,
	GOLD_BENEFIT,
	GOLD_RUSH,
	DESTROY_FLAME_PILLARS,
	TOTAL_42KM,
	TOTAL_200KM,
	TOTAL_100K_GOLD,
}
