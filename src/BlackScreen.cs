/*
 * Fades the screen to black, runs the callback handed to Fade while it is black, and fades back
 * in once Continue is called.
 */
using UnityEngine;

public class BlackScreen : MonoBehaviour
{
	private static BlackScreen singleton;

	public float fadeTime = 0.25f;
	internal float alpha;
	private int direction;
	private CallBack whenBlack;

	void Awake()
	{
		singleton = this;
	}

	public static void Fade(CallBack callBack)
	{
		singleton.whenBlack = callBack;
		singleton.direction = 1;
	}

	public static void Continue()
	{
		singleton.direction = -1;
	}

	void Update()
	{
		if (direction == 0)
			return;

		alpha = Mathf.Clamp01(alpha + direction * Time.deltaTime / fadeTime);
		if (direction > 0 && alpha >= 1)
		{
			direction = 0;
			CallBack callBack = whenBlack;
			whenBlack = null;
			callBack();
		}
		else if (direction < 0 && alpha <= 0)
		{
			direction = 0;
		}
	}
}
