using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the magenta spawners of a level: terrain marked as magenta spawner that the level can
/// start painted in a colour (VD_LevelLoader.paintedOnMagentaSpriteColor), restored at each reset.
/// </summary>
public class VD_SpawnerMagentaManager {

	private List<VD_Terrain> spawners;
	private VD_GameWorldManager gameWorldManager;

	public void Initialize () {
		gameWorldManager = Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		spawners = new List<VD_Terrain>();
	}

	public void InitializeLevel () {
		spawners.Clear();
		foreach (Object o in Object.FindObjectsOfType(typeof(VD_Terrain))) {
			if (((VD_Terrain) o).magentaSpawner) spawners.Add((VD_Terrain) o);
		}
	}

	public void Reset () {
		TerrainColor color = gameWorldManager.GetHasPaintedOnMagentaSpriteColor();
		foreach (VD_Terrain spawner in spawners) {
			spawner.ClearPaint();
			if (color != TerrainColor.NonTraspasableNonPaintable && color != TerrainColor.Black) spawner.PaintAll(color);
		}
	}
}
