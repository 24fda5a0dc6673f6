using UnityEngine;

/// <summary>
/// Source of electricity that the pathfinding module traces paths from.
/// </summary>
public class VD_EnergyGenerator : MonoBehaviour {

	public bool IsEnabled () {
		throw new System.NotImplementedException();
	}

	public void RestartPathFinding () {
		throw new System.NotImplementedException();
	}
}
