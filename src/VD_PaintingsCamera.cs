using UnityEngine;

/// <summary>
/// Marks the camera that renders the paintings to a texture (the game camera's "PaintingsCamera" child).
/// </summary>
public class VD_PaintingsCamera : MonoBehaviour {
}
