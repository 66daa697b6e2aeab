/*
 * Shows short-lived icons that pop upward under physics and fade out. Every instance adds itself
 * to a static list on Awake. Create reuses the first idle icon or instantiates the prefab when all
 * are busy. Spawn turns on physics and the sprite, resets to the starting position and launches
 * the icon. Update counts two seconds down, brightens and fades it over the last one, then turns
 * it off and marks it ready.
 */
using UnityEngine;
using System.Collections.Generic;

public class BouncyIcon : MonoBehaviour
{
	PackedSprite sprite;
	
	float timer;
	Color c;
	
	Vector3 startPosition;
	
	public bool ready = true;
	
	static List<BouncyIcon> icons = new List<BouncyIcon>();
	
	static Object prefab;
	
	void Awake()
	{
		// The prefab is loaded by the first icon to wake, so Create needs one icon in the scene
		// before it can instantiate more.
		if (prefab == null)
			prefab = Resources.Load("Prefabs/BouncyIcon");
		
		sprite = GetComponentInChildren<PackedSprite>();
		sprite.renderer.enabled = false;
		
		rigidbody.isKinematic = true;
		collider.enabled = false;
		startPosition = transform.position;
		
		icons.Add(this);
	}
	
	public static void Create(string iconName)
	{
		for (int i = 0; i < icons.Count; ++i)
		{
			if (icons[i].ready)
			{
				icons[i].Spawn(iconName);
				return;
			}
		}
		
		BouncyIcon icon = (Instantiate(prefab) as GameObject).GetComponent<BouncyIcon>();
		icon.Spawn(iconName);
	}
	
	public void Spawn (string iconName)
	{
		collider.enabled = true;
		rigidbody.isKinematic = false;
		
		sprite.renderer.enabled = true;
		sprite.PlayAnim(iconName);
		sprite.SetColor(Color.gray);
		
		Vector3 dir = Vector3.up;
		// Launches straight up turned 30 degrees left or right, with even odds.
		dir = Quaternion.Euler(0, 0, (Random.value >  0.5f) ? -30 : 30) * dir;
		transform.position = startPosition;
		rigidbody.velocity = Vector3.zero;
		rigidbody.AddForce(dir * Random.Range(2250, 2750));
		
		timer = 2;
		ready = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				sprite.renderer.enabled = false;
				rigidbody.isKinematic = true;
				collider.enabled = false;
				ready = true;
			}
			else if (timer < 1)
			{
				// In the last second the colour goes from gray to white (0.75 at timer 0.5). Alpha
				// = timer * 4 stays above 1 until timer reaches 0.25, then fades to 0.
				c = Color.gray + (1 - timer) * Color.gray;
				c.a = timer * 4;
				
				sprite.SetColor(c);
			}
		}
	}
}
