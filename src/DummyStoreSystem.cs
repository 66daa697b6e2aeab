/*
 * A store with no billing, used when no real store is available.
 */
class DummyStoreSystem : IStoreSystem
{
	public void Initialize()
	{
	}
}
