/*
 * The UI screen that HudManager shows with CreditsUI.
 */
using UnityEngine;

public class CreditsUI : MonoBehaviour
{
}
