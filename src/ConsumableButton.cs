/*
 * One consumable icon of StartupConsumables with its count text and optional price labels.
 */
using UnityEngine;

public class ConsumableButton : MonoBehaviour
{
	public PackedSprite icon;
	public TextMesh text;
	public Transform[] additionals;
	public TextMesh topLeft;
	public TextMesh topRight;
	public TextMesh bottom;
	public PackedSprite topNugget;
}
