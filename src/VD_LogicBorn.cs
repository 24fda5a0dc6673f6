using UnityEngine;

/// <summary>
/// Logic of Born, the hero.
/// </summary>
public class VD_LogicBorn : VD_Logic {

	public VD_LogicBornAura GetAura () {
		throw new System.NotImplementedException();
	}

	public VD_Physics GetBornPhysics () {
		throw new System.NotImplementedException();
	}

	public VD_Terrain GetCurrentTerrain () {
		throw new System.NotImplementedException();
	}

	public void SetAutoMove (bool autoMove, MoveDirection direction) {
		throw new System.NotImplementedException();
	}

	public void SetIgnoreObjectCollisions (bool ignore) {
		throw new System.NotImplementedException();
	}

	public void SetInitialPosition (Vector3 position) {
		throw new System.NotImplementedException();
	}

	public void Stop () {
		throw new System.NotImplementedException();
	}

	public void UpdateBornMovements () {
		throw new System.NotImplementedException();
	}
}
