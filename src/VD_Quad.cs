using UnityEngine;

/// <summary>
/// Rectangle given by its centre, width and height.
/// </summary>
public class VD_Quad {

	public VD_Quad (Vector3 center, float width, float height) {
		throw new System.NotImplementedException();
	}
}
