using UnityEngine;

/// <summary>
/// Audio component of a voice.
/// </summary>
public class VD_Voice : MonoBehaviour {
}
