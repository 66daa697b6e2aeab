/*
 * Named, serializable camera setting with size, speed and position, editable in the Unity
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class CameraState
{
	public string name;
	public float size;
	public float speed;
	public Vector3 position;
}
