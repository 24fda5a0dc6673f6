using UnityEngine;

/// <summary>
/// Particle path that shows the player where to paint in the tutorial.
/// </summary>
public class VD_TutorialParticles : MonoBehaviour {

	public Vector3 GetCenterNodesPosition () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetCurrentCreator () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetNode (int index) {
		throw new System.NotImplementedException();
	}

	public int GetNumberOfNodes () {
		throw new System.NotImplementedException();
	}

	public void Hide () {
		throw new System.NotImplementedException();
	}

	public bool IsPaintedOfRightColor () {
		throw new System.NotImplementedException();
	}

	public void Show () {
		throw new System.NotImplementedException();
	}
}
