/*
 * Pools booster pickups. The scene instance with init set fills the static inactive list with
 * poolSize copies of prefab, registers Reset with PoolManager.resetPools, loads the sound and
 * destroys itself. Create takes the first inactive copy, activates it and sends Activated, which
 * turns on the pickup check. Each active copy bobs its sprite. In FixedUpdate it boosts the player
 * and returns to the pool when a drill chain comes within 25 units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Booster : MonoBehaviour
{
	private static List<GameObject> activeList = new List<GameObject>();
	private static List<GameObject> inactiveList = new List<GameObject>();
	
	public static GameObject Create()
	{
		return Create(Vector3.zero, Quaternion.identity);
	}
	
	public static GameObject Create(Vector3 position, Quaternion rotation)
	{
		GameObject go = GetInstance();
		go.transform.position = position;
		go.transform.rotation = rotation;
		
		return go;
	}
	
	private static GameObject GetInstance()
	{
		// Throws when the pool is empty, so Create needs the init instance to have started.
		GameObject go = inactiveList[0];
		inactiveList.RemoveAt(0);
		go.SetActiveRecursively(true);
		go.SendMessage ("Activated", SendMessageOptions.DontRequireReceiver); 
		activeList.Add (go);
		
		return go;
	}
	
	private static void Reset()
	{
        // Each Deactivate removes the object from activeList, so i-- then ++i keeps reading index
        // 0 until the list is empty.
        for (int i = 0; i < activeList.Count; ++i)
            activeList[i--].SendMessage("Deactivate");

	}
	
	internal bool Deactivate()
	{
		// Returns false for objects not taken from the pool, letting the caller just disable them.
		if(!activeList.Contains(this.gameObject)) return false;
		
		activeList.Remove(this.gameObject);
		this.gameObject.SetActiveRecursively(false);
		inactiveList.Add(this.gameObject);
		
		return true;
	}

	public Transform sprite;
	public Transform T;
	
	private static AudioClip boosterSound;
	public bool init;

	public int poolSize = 1;
	public Object prefab;
	
	public float floatSpeed;
	public float floatDistance;
	
	private bool checkCollision;

	private void Activated()
	{
		checkCollision = true;
	}
	
	IEnumerator Start ()
	{
		if (init && prefab != null)
		{
			inactiveList.Clear();
			activeList.Clear();
			
			for (int i = 0; i < poolSize; ++i)
			{
				GameObject go = Instantiate(prefab) as GameObject;
				go.SetActiveRecursively(false);
				inactiveList.Add (go);
			}
			PoolManager.resetPools += Reset;

			Destroy (gameObject);
			boosterSound = Resources.Load("Sfx/New_17_October/GD_booster2") as AudioClip;
			Preloader.ready = true;
		}
		else
		{
			T = transform;
		}
		yield return 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 localPos = sprite.localPosition;
		// Bobs between -floatDistance and +floatDistance around the local origin.
		localPos.y = floatDistance * Mathf.Sin(Time.time * floatSpeed);
		sprite.localPosition = localPos;
	}
	
	void FixedUpdate()
	{
		if (!checkCollision)
			return;
	
	   	// A coarse 150-unit check comes first, so the per-chain checks run only near the player.
	   	if (Vector3.Distance(T.position, Player.Singleton.Position) < 150)
		{
			// Checks the first Lives drill chains; drillChains must have at least that many
			// entries.
			for (int i = 0; i < Player.Singleton.Lives; ++i)
			{
	   			if (Vector3.Distance(this.T.position, Player.Singleton.drillChains[i].position) <= 25) // touch the player
	   			{
					SFX.Play(ref boosterSound, 0.35f);
					Player.Singleton.Boost();
					BoostPickupAnim.Spawn(this.T.position);
		
					if (!Deactivate())
						gameObject.SetActiveRecursively(false);
					
					// Stops further checks until the next Activated.
					checkCollision = false;
					break;
	   			}
			}				
	   	} 
	}
}
