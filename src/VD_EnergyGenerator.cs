using UnityEngine;

/// <summary>
/// Source of electricity: the yellow paint that touches it carries its power to the receivers that
/// paint reaches.
/// </summary>
public class VD_EnergyGenerator : MonoBehaviour {

	public Vector2 size = new Vector2(32, 32);

	public bool IsEnabled () {
		return enabled && gameObject.active;
	}

	/// <summary>
	/// Traces the yellow paint from here again and tells every receiver what it reaches now.
	/// </summary>
	public void RestartPathFinding () {
		VD_PhysicsManager physicsManager = FindObjectOfType(typeof(VD_PhysicsManager)) as VD_PhysicsManager;
		System.Collections.Generic.List<VD_Quad> path = physicsManager.GetConnectedPaintings(new VD_Quad(transform.position, size.x, size.y), TerrainColor.Yellow);
		foreach (Object o in FindObjectsOfType(typeof(VD_EnergyReciever))) {
			((VD_EnergyReciever) o).SetPath(this, path);
		}
	}

	// A reset brings the auto paints back: look for the path again.
	private void LateReset () {
		if (IsEnabled()) RestartPathFinding();
	}
}
