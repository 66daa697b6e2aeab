/*
 * Debug GUI that plays a named sprite animation and shows its index and whether it is animating.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour
{
	public PackedSprite sprite;
	public string anim;
	
	void OnGUI()
	{
		if (GUILayout.Button("Play"))
		{
			sprite.PlayAnim(anim);
		}
		GUILayout.Label(""+sprite.CurAnimIndex);
		GUILayout.Label(""+sprite.IsAnimating());
	}
}
