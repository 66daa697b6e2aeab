/*
 * An app store's billing, set up when Global wakes.
 */
interface IStoreSystem
{
	void Initialize();
}
