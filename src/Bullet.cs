/*
 * Pools bullets that fly along their own down direction and damage what they hit. The scene
 * instance with init set fills the static inactive list with 50 copies from Resources, registers
 * Reset with PoolManager.resetPools and destroys itself. Create takes the first inactive copy and
 * sends Activated. Each frame outside pause, Update counts life down and casts three short rays
 * ahead. It damages the first Destructible struck and returns to the pool on a hit or timeout;
 * otherwise it moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bullet : MonoBehaviour 
{
	private const float bulletSize = 5;

	private static List<GameObject> activeBullets = new List<GameObject>();
	private static List<GameObject> inactiveBullets = new List<GameObject>();
	
	public bool init;
	private static Object staticPrefab;
	
	private Transform T;
	
	private float speed = 300;
	/// <summary>
	/// Activated resets life to 1, so pooled bullets live 1 second.
	/// </summary>
	private float life = 2;
	
	public int bulletDamage = 1;
	
	private RaycastHit hitInfo;
	
	void Awake()
	{
		T = transform;
	}
	
	void Update()
	{
		if (PauseManager.Paused)
			return;
		
		life -= Time.deltaTime;
		if (life <= 0)
		{
			Deactivate();
			return;
		}
		// Three rays at world x offsets -5, 0 and +5, not rotated with the bullet.
		for (int side = -1; side < 2; ++side)
		{
			Debug.DrawLine(T.position + Vector3.right * side * bulletSize, T.position + Vector3.right * side * bulletSize - T.up * speed * Time.deltaTime * 2);
			// Each ray looks two frames ahead along -up on layer 16 only: at speed 300 and 60 fps
			// it covers 10 units while the bullet moves 5.
			if (Physics.Raycast(T.position + Vector3.right * side * bulletSize, -T.up, out hitInfo, speed * Time.deltaTime * 2, 1 << 16))
			{
				Destructible d = hitInfo.collider.GetComponent<Destructible>();
				if (d)
					d.Damage(bulletDamage);
				
				// Any hit on that layer ends the bullet, with or without a Destructible, so it damages
				// once at most.
				Deactivate();
				return;
			}
		}
		T.Translate(-T.up * speed * Time.deltaTime, Space.World);
	}
	
	public static GameObject Create()
	{
		return Create(Vector3.zero, Quaternion.identity);
	}
	
	public static GameObject Create(Vector3 position, Quaternion rotation)
	{
		GameObject go = GetBullet();
		go.transform.position = position;
		go.transform.rotation = rotation;
		
		return go;
	}
	
	private static GameObject GetBullet()
	{
		// Throws when all 50 bullets are in use.
		GameObject go = inactiveBullets[0];
		inactiveBullets.RemoveAt(0);
		go.SetActiveRecursively(true);
		// Sent without DontRequireReceiver, so the pooled object must have an Activated receiver.
		go.SendMessage ("Activated"); 
		activeBullets.Add (go);
		
		return go;
	}
	
	private void Activated()
	{
		life = 1;
	}
	
	private static void Reset()
	{
		// Each Deactivate removes the object from activeBullets, so i-- then ++i keeps reading
		// index 0 until the list is empty.
		for (int i = 0; i < activeBullets.Count; ++i)
		{
			activeBullets[i--].SendMessage("Deactivate");
		}
	}
	
	private bool Deactivate()
	{
		if(!activeBullets.Contains(gameObject)) return false;
		
		activeBullets.Remove(gameObject);
		gameObject.SetActiveRecursively(false);
		inactiveBullets.Add(gameObject);
		
		return true;
	}
	
	IEnumerator Start ()
	{
		if (init)
		{
			staticPrefab = Resources.Load("Prefabs/Bullet");
			inactiveBullets.Clear();
			activeBullets.Clear();
	
			for (int i = 0; i < 50; ++i)
			{
				GameObject go = Instantiate(staticPrefab) as GameObject;
				go.SetActiveRecursively(false);
				inactiveBullets.Add (go);
			}
			
			PoolManager.resetPools += Reset;			
			
			Destroy(gameObject);
			Preloader.ready = true;
		}
		yield return 0;
	}
}
