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
	/// module, which gathers this level's generators and receivers. Electricity can be cut once the
	/// profile has yellow (the world manager also says so the moment yellow is got).
	/// </summary>
	public void InitializeLevel () {
		electricityCanBeCut = gameWorldManager.EventHappened(GameEvent.GetYellowColor);
		physicsObjects.Clear();
		Object[] found = FindObjectsOfType(typeof(VD_Terrain));
		terrains = new VD_Terrain[found.Length];
		for (int i = 0; i < found.Length; i++) terrains[i] = (VD_Terrain) found[i];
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

	// The player's paintings; the level's own (auto paints, magenta spawners) don't count.
	public int GetNumberOfPaintings () {
		int n = 0;
		foreach (VD_Terrain terrain in terrains) {
			if (!terrain.IsAutoPaint() && !terrain.magentaSpawner) n += terrain.GetNumberOfPaintings();
		}
		return n;
	}

	public bool HasPaintingsLeft () {
		return GetNumberOfPaintings() < maxPaintings;
	}

	/// <summary>
	/// The brush paints (or erases, with Black) the terrain under the quad. Erased auto paints the
	/// brush touched repaint themselves; cut yellow paint makes the receivers check their path, and
	/// new yellow paint lets the generators look for one. True when new paint was laid.
	/// </summary>
	public bool Paint (VD_Quad quad, TerrainColor color) {
		if (color != TerrainColor.Black && !HasPaintingsLeft()) return false;
		bool painted = false;
		foreach (VD_Terrain terrain in terrains) {
			if (!terrain.IsSolid()) continue;
			VD_Quad removed = null;
			bool cutYellow = false;
			painted |= terrain.Paint(quad, color, ref removed, ref cutYellow);
			if (removed != null) gameWorldManager.RepaintMarkedAutoPaints(terrain, ref removed);
			if (cutYellow && removed != null && electricityCanBeCut) pathfinding.CheckIfElectricityPathHasBeenCut(removed);
		}
		if (painted && color == TerrainColor.Yellow) pathfinding.ReactivatePathfinding();
		return painted;
	}

	/// <summary>
	/// The level takes the paint under the quad away (a checkpoint, a background): permanent auto
	/// paints stay, the others paint themselves again, and the receivers re-check silently.
	/// </summary>
	public void RemovePaint (VD_Quad quad) {
		foreach (VD_Terrain terrain in terrains) {
			if (!terrain.IsSolid() || gameWorldManager.HasPermanentAutoPaints(terrain)) continue;
			VD_Quad removed = null;
			bool cutYellow = false;
			terrain.Paint(quad, TerrainColor.Black, ref removed, ref cutYellow);
			if (removed != null) gameWorldManager.RepaintAutoPaintsOfTerrain(terrain, ref removed);
			if (cutYellow && removed != null && electricityCanBeCut) pathfinding.CheckIfElectricityPathHasBeenCutOutside(removed);
		}
	}

	/// <summary>
	/// The paintings of that colour joined to the start quad through paintings that touch, also
	/// across terrains unless the level disabled that pair's connection.
	/// </summary>
	public List<VD_Quad> GetConnectedPaintings (VD_Quad start, TerrainColor color) {
		List<VD_Quad> quads = new List<VD_Quad>();
		List<VD_Terrain> owners = new List<VD_Terrain>();
		foreach (VD_Terrain terrain in terrains) {
			foreach (VD_Quad q in terrain.GetPaintings(color)) {
				quads.Add(q);
				owners.Add(terrain);
			}
		}
		List<int> reached = new List<int>();
		for (int i = 0; i < quads.Count; i++) {
			if (Touch(quads[i], start)) reached.Add(i);
		}
		for (int k = 0; k < reached.Count; k++) {
			for (int j = 0; j < quads.Count; j++) {
				if (!reached.Contains(j) && Touch(quads[reached[k]], quads[j]) && AreConnected(owners[reached[k]], owners[j])) reached.Add(j);
			}
		}
		List<VD_Quad> connected = new List<VD_Quad>();
		foreach (int i in reached) connected.Add(quads[i]);
		return connected;
	}

	// Quads that overlap or share an edge.
	public static bool Touch (VD_Quad a, VD_Quad b) {
		return new VD_Quad(a.center, a.width + 2, a.height + 2).Intersects(b);
	}

	private bool AreConnected (VD_Terrain a, VD_Terrain b) {
		for (int i = 0; i < levelDisabledConnectionsA.Length && i < levelDisabledConnectionsB.Length; i++) {
			if ((levelDisabledConnectionsA[i] == a && levelDisabledConnectionsB[i] == b) || (levelDisabledConnectionsA[i] == b && levelDisabledConnectionsB[i] == a)) return false;
		}
		return true;
	}
}
