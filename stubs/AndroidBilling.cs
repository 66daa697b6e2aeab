/*
 * Stand-in for the Google Play billing service behind GoogleStoreSystem, a billing service that is
 * not rebuilt here. It answers unpaid: the player owns no products.
 */
public class AndroidBilling
{
	public static bool connected;

	/// <summary>Opens the billing connection and returns the products the player owns.</summary>
	public static string[] Connect() { connected = true; return new string[0]; }
}
