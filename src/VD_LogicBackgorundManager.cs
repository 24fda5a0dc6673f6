using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the level's backgrounds: those on the current screen are active and refuse paint.
/// </summary>
public class VD_LogicBackgorundManager {

	private List<VD_Terrain> backgrounds;
	private List<VD_Terrain> activeBackgrounds;
	private bool activatedLastFrame;
	private VD_BrushManager brushManager;
	private VD_GameWorldManager gameWorldManager;
	private VD_PhysicsManager physicsManager;
	private VD_GameCamera gameCamera;
	private VD_ScreenManager screenManager;

	public void Initialize (VD_BrushManager brushManager, VD_GameWorldManager gameWorldManager, VD_PhysicsManager physicsManager, VD_GameCamera gameCamera, VD_ScreenManager screenManager) {
		this.brushManager = brushManager;
		this.gameWorldManager = gameWorldManager;
		this.physicsManager = physicsManager;
		this.gameCamera = gameCamera;
		this.screenManager = screenManager;
		backgrounds = new List<VD_Terrain>();
		activeBackgrounds = new List<VD_Terrain>();
	}

	public void InitializeLevel () {
		backgrounds.Clear();
		foreach (Object o in Object.FindObjectsOfType(typeof(VD_Terrain))) {
			if (((VD_Terrain) o).isBackground) backgrounds.Add((VD_Terrain) o);
		}
	}

	public void Reset () {
		activeBackgrounds.Clear();
		activatedLastFrame = false;
	}

	public bool HasActivatedBackGorundsLastFrame () {
		return activatedLastFrame;
	}

	public bool CheckBackgorunds (TerrainColor paintingColor, VD_Quad paintQuad) {
		throw new System.NotImplementedException();
	}

	public void RemovePossiblePaintings (VD_Screen newScreen) {
		throw new System.NotImplementedException();
	}

	public void UpdateBackgorunds () {
		throw new System.NotImplementedException();
	}
}
