/*
 * The UI screen that HudManager shows with MiniGameUI.
 */
using UnityEngine;

public class MiniGameUI : MonoBehaviour
{
}
