/*
 * Plays sound effects through the audio source on its object.
 */
using UnityEngine;

public class SFX : MonoBehaviour
{
	private static AudioSource source;

	void Awake()
	{
		source = gameObject.AddComponent<AudioSource>();
	}

	public static void Play(ref AudioClip clip, float volume)
	{
		if (clip != null && source)
			source.PlayOneShot(clip, volume);
	}
}
