/*
 * The bonus modes a SpecialInfo setting can start.
 */
public enum SpecialMode
{
	GOLD,
	BOOST,
}
