/*
 * Bonus pickup that, once any of the player's first Lives drill chain links comes within 50 units,
 * triggers the player's pickup and the ground's bonus switch, then destroys itself.
 */
using UnityEngine;

public class Special : MonoBehaviour {
	private Transform T;
	
	private void Awake() {
		T = transform;
		PoolManager.resetPools += Reset;
	}
	
	private void OnDestroy() {
		PoolManager.resetPools -= Reset;
	}
	
	private void Reset() {
		Destroy(gameObject);
	}
	
	private void FixedUpdate() {
		// Checks each link only once the player's centre is within 150 units.
		if (Vector3.Distance(T.position, Player.Singleton.Position) < 150f) {
			for (int i = 0; i < Player.Singleton.Lives; i++) {
				if (Vector3.Distance (T.position, Player.Singleton.drillChains[i].position) <= 50f) {
					Player.SpecialPickup();
					Ground.SpecialSwitch ();
					Destroy(gameObject);
					break;
				}
			}
		}
	}
}
