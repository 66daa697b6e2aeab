/*
 * Builds a vertical wave of nugget children when it starts, each 10 units above the last, with x
 * offset along a sine curve.
 */
using UnityEngine;

public class GoldWave : MonoBehaviour 
{
	public float waveWidth = 100f;
	public float waveSpeed = .1f;
	
	public Object GoldNugget;
	
	public int numberOfNuggets;
	
	public float waveOffset;
	public bool randomOffset;
	public float yOffset;
	
	private float sinVal;
	
	void Start () 
	{
		GetComponent<GoldCluster>().Size = numberOfNuggets * 10 - yOffset;
		
		if(randomOffset)
			sinVal = Random.Range(0, Mathf.PI * 2f);
		else
			sinVal = waveOffset;
		
		for(int i=0; i < numberOfNuggets; i++)
		{
			GameObject go = Instantiate(GoldNugget) as GameObject;
			go.transform.parent = transform;
			// For example, with waveWidth 100, waveSpeed 0.1 and offset 0, nugget 5 sits at x =
			// 100 * sin(0.5), about 47.9, and y = 50 + yOffset.
			go.transform.localPosition = new Vector3(waveWidth * Mathf.Sin((i * waveSpeed) + sinVal), i * 10 + yOffset, 0);
		}
	}
}
