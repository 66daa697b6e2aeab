/*
 * Billing through Google Play: Initialize connects and keeps the products the player owns.
 */
class GoogleStoreSystem : IStoreSystem
{
	public string[] ownedProducts = new string[0];

	public void Initialize()
	{
		ownedProducts = AndroidBilling.Connect();
	}
}
