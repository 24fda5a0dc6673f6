using UnityEngine;

/// <summary>
/// Camera that renders the paintings.
/// </summary>
public class VD_PaintingsCamera : MonoBehaviour {
}
