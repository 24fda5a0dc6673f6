using UnityEngine;

/// <summary>
/// Audio component of a song.
/// </summary>
public class VD_Song : MonoBehaviour {
}
