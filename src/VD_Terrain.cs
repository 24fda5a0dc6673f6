using UnityEngine;

/// <summary>
/// A piece of level terrain that can be painted.
/// </summary>
public class VD_Terrain : MonoBehaviour {
}
