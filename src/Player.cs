/*
 * The player's drill cart: its wagon, lives, the drill chain links that touch pickups, and the
 * boosts and power-ups that pickups and consumables give it.
 */
using UnityEngine;

public enum WagonType
{
	NORMAL,
	SAIYAN,
	SCRAP,
	RAINBOW,
}

public class Player : MonoBehaviour
{
	public static Player Singleton;

	public WagonType selectedWagon;
	public int Lives = 3;
	public Transform[] drillChains;
	public float boostTime = 2;

	internal float boostLeft;
	internal bool specialPickedUp;
	internal bool resurrection;
	internal bool magnet;

	public Vector3 Position { get { return transform.position; } }

	void Awake()
	{
		Singleton = this;
	}

	void Update()
	{
		if (boostLeft > 0)
			boostLeft -= Time.deltaTime;
	}

	public void Boost()
	{
		boostLeft = boostTime;
	}

	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public static void SpecialPickup()
	{
		Singleton.specialPickedUp = true;
	}

	public void ActivateResurrection()
	{
		resurrection = true;
	}

	public void ActivateMagnet()
	{
		magnet = true;
	}
}
