/*
 * Plays a short burst effect with one shared instance. Spawn moves it to a point at zDepth, resets
 * the timer and shows the circle and lines sprites. Update then grows both, fades them and spins
 * the lines until the timer reaches 1, and then hides them. Each Spawn restarts the same effect,
 * so only one burst shows at a time.
 */
using UnityEngine;

public class BoostPickupAnim : MonoBehaviour
{
	private static BoostPickupAnim _singleton;
	
	public float startSize = 10;
	public float endSide = 100;
	public float animationTime = 0.5f;
	public float rotationSpeed = 1080; //3 rotations per second
	public float zDepth = -20;
	
	private float timePerSecond = 1;
	private float t;
	
	Color c = Color.white;
	
	public PackedSprite circle;
	public PackedSprite lines;
	
	void Awake()
	{
		_singleton = this;
		
		circle.renderer.enabled = false;
		lines.renderer.enabled = false;
		// Converts duration into a rate: 0.5 s gives 2 per second, so t goes from 0 to 1 in half a
		// second.
		timePerSecond = 1 / animationTime;
	}
	
	public static void Spawn(Vector3 position)
	{
		// Does nothing until an instance has woken.
		if (!_singleton)
			return;
		
		position.z = _singleton.zDepth;
		_singleton.transform.position = position;
		_singleton.circle.SetSize(_singleton.startSize, _singleton.startSize);
		_singleton.t = 0;
		_singleton.lines.renderer.enabled = true;
		_singleton.circle.renderer.enabled = true;
		_singleton.lines.SetSize(_singleton.startSize, _singleton.startSize);
		_singleton.circle.SetSize(_singleton.startSize, _singleton.startSize);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (t < 1)
		{
			t += Time.deltaTime * timePerSecond;
			
			if (t >= 1) t = 1;
			
			float size = Mathf.Lerp(startSize, endSide, t);
			
			c.a = 1 - (t*t) ;
			
			circle.SetSize(size, size);
			circle.SetColor(c);
			
			lines.SetSize(size * (1 + t), size * (1 + t));
			lines.SetColor(c);
			
			lines.transform.Rotate(0, 0, Time.deltaTime * rotationSpeed);
		
			if (t >= 1)
			{
				lines.renderer.enabled = false;
				circle.renderer.enabled = false;
			}
		}
	}
}
