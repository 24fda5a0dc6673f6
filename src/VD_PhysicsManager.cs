/// <summary>
/// Updates the physics objects of the level.
/// </summary>
public class VD_PhysicsManager : VD_Manager {

	public float physicsUpdateRadium;

	public void AddPhysicsObject (VD_Physics physics) {
		throw new System.NotImplementedException();
	}

	public void DeleteAllPaintingObjects (bool immediately) {
		throw new System.NotImplementedException();
	}

	public void InitializeLevel () {
		throw new System.NotImplementedException();
	}

	public void RemovePhysicsObjectFromManager (VD_Physics physics) {
		throw new System.NotImplementedException();
	}

	public void ReturnToLastCheckPoint () {
		throw new System.NotImplementedException();
	}

	public void SetElectricityCanBeCut (bool canBeCut) {
		throw new System.NotImplementedException();
	}

	public void SetLevelDisabledTerrainConnections (ref VD_Terrain[] disabledConnectionsA, ref VD_Terrain[] disabledConnectionsB) {
		throw new System.NotImplementedException();
	}

	public void UpdatePhysics () {
		throw new System.NotImplementedException();
	}
}
