using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Updates the physics objects of the level against its terrain, and keeps the paintings on that
/// terrain together with the electricity that runs through the yellow ones.
/// </summary>
public class VD_PhysicsManager : VD_Manager {

	public float physicsUpdateRadium = 2000;
	public int maxPaintings = 150;

	private List<VD_Physics> physicsObjects;
	private VD_Terrain[] terrains;
	private VD_Terrain[] levelDisabledConnectionsA;
	private VD_Terrain[] levelDisabledConnectionsB;
	private VD_PathfindingModule pathfinding;
	private bool electricityCanBeCut;
	private VD_GameWorldManager gameWorldManager;

	public override void Initialize () {
		base.Initialize();
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		physicsObjects = new List<VD_Physics>();
		terrains = new VD_Terrain[0];
		levelDisabledConnectionsA = levelDisabledConnectionsB = new VD_Terrain[0];
	}

	/// <summary>
	/// Takes the terrain and bodies the level left active after its flags, and a new pathfinding
	/// module, which gathers this level's generators and receivers.
	/// </summary>
	public void InitializeLevel () {
		physicsObjects.Clear();
		terrains = System.Array.ConvertAll(FindObjectsOfType(typeof(VD_Terrain)), o => (VD_Terrain) o);
		foreach (Object o in FindObjectsOfType(typeof(VD_Physics))) AddPhysicsObject((VD_Physics) o);
		pathfinding = new VD_PathfindingModule();
		pathfinding.InitializeLevel();
	}

	public void AddPhysicsObject (VD_Physics physics) {
		if (!physicsObjects.Contains(physics)) physicsObjects.Add(physics);
	}

	public void RemovePhysicsObjectFromManager (VD_Physics physics) {
		physicsObjects.Remove(physics);
	}

	public VD_Terrain[] GetTerrains () {
		return terrains;
	}

	/// <summary>
	/// Steps the enabled bodies within physicsUpdateRadium of the hero (of the origin in menus).
	/// </summary>
	public void UpdatePhysics () {
		VD_Physics[] bodies = physicsObjects.ToArray();
		Vector3 center = gameWorldManager.GetBornPosition();
		for (int i = 0; i < bodies.Length; i++) {
			if (bodies[i].IsEnabled() && Vector3.Distance(center, bodies[i].GetPosition()) <= physicsUpdateRadium) {
				bodies[i].UpdatePhysics(Time.deltaTime, terrains, bodies);
			}
		}
	}

	// A reset puts every body back at rest; the logic objects place them again.
	public void ReturnToLastCheckPoint () {
		foreach (VD_Physics body in physicsObjects) body.Stop();
	}

	public void SetElectricityCanBeCut (bool canBeCut) {
		electricityCanBeCut = canBeCut;
	}

	public void SetLevelDisabledTerrainConnections (ref VD_Terrain[] disabledConnectionsA, ref VD_Terrain[] disabledConnectionsB) {
		levelDisabledConnectionsA = disabledConnectionsA;
		levelDisabledConnectionsB = disabledConnectionsB;
	}

	/// <summary>
	/// Wipes the paint of every terrain; unless the level is being torn down (immediately), the
	/// receivers check whether that cut their electricity.
	/// </summary>
	public void DeleteAllPaintingObjects (bool immediately) {
		foreach (VD_Terrain terrain in terrains) {
			if (terrain != null) terrain.ClearPaint();
		}
		if (!immediately) pathfinding.ReactivatePathfinding();
	}
}
