/*
 * Draws the same 20-unit nugget icon over each child as GoldCluster does, but without checking
 * Application.isPlaying, so it also draws during play.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GoldClusterUI : MonoBehaviour
{
	private Texture tex;
	
	void OnDrawGizmos()
	{		
		if(tex == null)
			tex = Resources.LoadAssetAtPath("Assets/Graphics/GoldNugget/Nugget2.png", typeof(Texture)) as Texture;
		
		foreach(Transform child in transform)
		{
			Gizmos.DrawGUITexture(new Rect(child.position.x - 10f, child.position.y - 10f, 20f, 20f), tex);
		}
	}
}
