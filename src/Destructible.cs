/*
 * Something bullets can damage: it loses health per hit and is destroyed when none is left.
 */
using UnityEngine;

public class Destructible : MonoBehaviour
{
	public int health = 1;

	public void Damage(int amount)
	{
		health -= amount;
		if (health <= 0)
			Destroy(gameObject);
	}
}
