using UnityEngine;

/// <summary>
/// Camera that renders the HUD.
/// </summary>
public class VD_HudCamera : MonoBehaviour {
}
