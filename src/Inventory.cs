/*
 * The consumables the player owns, counted in the saved game values.
 */
public class Inventory
{
	public static int ItemCount(string item)
	{
		return Cloud.GetInt(item);
	}
}
