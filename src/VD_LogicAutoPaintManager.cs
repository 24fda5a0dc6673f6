using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the auto-paint areas that paint or repaint terrain on their own.
/// </summary>
public class VD_LogicAutoPaintManager {

	public int maxRepaintsPerFrame = 4;

	private List<VD_Terrain> autoPaints;
	private int numRepaintsThisFrame;
	private bool isFlashing;
	private VD_BrushManager brushManager;
	private VD_GameCamera gameCamera;
	private VD_GameWorldManager gameWorldManager;
	private VD_ScreenManager screenManager;

	public void Initialize (VD_BrushManager brushManager, VD_GameCamera gameCamera, VD_GameWorldManager gameWorldManager, VD_ScreenManager screenManager) {
		this.brushManager = brushManager;
		this.gameCamera = gameCamera;
		this.gameWorldManager = gameWorldManager;
		this.screenManager = screenManager;
		autoPaints = new List<VD_Terrain>();
	}

	public void InitializeLevel () {
		autoPaints.Clear();
		foreach (Object o in Object.FindObjectsOfType(typeof(VD_Terrain))) {
			if (((VD_Terrain) o).IsAutoPaint()) autoPaints.Add((VD_Terrain) o);
		}
	}

	// Every auto paint starts the level painted.
	public void Reset () {
		isFlashing = false;
		foreach (VD_Terrain autoPaint in autoPaints) autoPaint.PaintAll(autoPaint.autoPaintColor);
	}

	public void ResetNumRepaintsThisFrame () {
		numRepaintsThisFrame = 0;
	}

	public bool CheckAutoPaints (TerrainColor paintingColor, VD_Quad paintQuad, ref TerrainColor spritePaintingColor) {
		throw new System.NotImplementedException();
	}

	public void EndCheckPointEffect () {
		throw new System.NotImplementedException();
	}

	public bool HasPermanentAutoPaints (VD_Terrain terrain) {
		throw new System.NotImplementedException();
	}

	public void RepaintAutoPaintsOfTerrain (VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad) {
		throw new System.NotImplementedException();
	}

	public void RepaintMarkedAutoPaints (VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad) {
		throw new System.NotImplementedException();
	}

	public void SetAllAutoPaintsFlashing (bool flashing) {
		throw new System.NotImplementedException();
	}

	public void StartCheckPointEffect () {
		throw new System.NotImplementedException();
	}

	public void UpdateCheckPointEffect () {
		throw new System.NotImplementedException();
	}
}
