/*
 * Destroys its GameObject after time seconds and sets Preloader.ready on start.
 */
using UnityEngine;

public class AutoDestruct : MonoBehaviour
{
	public float time;
	// Use this for initialization
	void Start ()
	{
		Destroy(gameObject, time);
		Preloader.ready = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
