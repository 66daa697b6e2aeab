/*
 * Stand-in for the sprite package's PackedSprite component: only the members the game scripts
 * call. It draws nothing; it keeps the animation, size and colour it was given.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class PackedSprite : MonoBehaviour
{
	/// <summary>The names of the sprite's animations, in index order, as the scene sets them.</summary>
	public string[] animations = new string[0];
	public Camera renderCamera;
	public float width, height;
	public Color color = Color.white;
	private int current = -1;

	public int CurAnimIndex { get { return current; } }

	public bool IsAnimating() { return current >= 0; }

	/// <summary>An unknown name stops the sprite.</summary>
	public void PlayAnim(string name) { current = Array.IndexOf(animations, name); }

	public void SetSize(float width, float height) { this.width = width; this.height = height; }

	public void SetColor(Color c) { color = c; }
}
