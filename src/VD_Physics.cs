using UnityEngine;

/// <summary>
/// Physics body of a game object.
/// </summary>
public class VD_Physics : MonoBehaviour {

	public Vector2 maxVelocityDefault;

	public void Disable () {
		throw new System.NotImplementedException();
	}

	public void Enable () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetPosition () {
		throw new System.NotImplementedException();
	}

	public void SetGrounded (bool grounded) {
		throw new System.NotImplementedException();
	}

	public void SetPositionWithoutDetectingCollisions (Vector3 position) {
		throw new System.NotImplementedException();
	}
}
