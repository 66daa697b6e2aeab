/*
 * The UI screen that HudManager shows with CharacterSelectUI.
 */
using UnityEngine;

public class CharacterSelectUI : MonoBehaviour
{
}
