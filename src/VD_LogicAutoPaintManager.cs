using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the auto paints, terrain that keeps itself painted in its colour: they refuse other
/// colours, and when paint is taken off them they paint themselves again (a few a frame). Permanent
/// ones can't be erased at all. They flash while a checkpoint removes all the paintings.
/// </summary>
public class VD_LogicAutoPaintManager {

	public int maxRepaintsPerFrame = 4;

	private List<VD_Terrain> autoPaints;
	private List<VD_Terrain> markedAutoPaints;
	private int numRepaintsThisFrame;
	private VD_GameWorldManager gameWorldManager;

	public void Initialize (VD_BrushManager brushManager, VD_GameCamera gameCamera, VD_GameWorldManager gameWorldManager, VD_ScreenManager screenManager) {
		this.gameWorldManager = gameWorldManager;
		autoPaints = new List<VD_Terrain>();
		markedAutoPaints = new List<VD_Terrain>();
	}

	public void InitializeLevel () {
		autoPaints.Clear();
		foreach (Object o in Object.FindObjectsOfType(typeof(VD_Terrain))) {
			if (((VD_Terrain) o).IsAutoPaint()) autoPaints.Add((VD_Terrain) o);
		}
	}

	// Every auto paint starts the level painted.
	public void Reset () {
		markedAutoPaints.Clear();
		SetAllAutoPaintsFlashing(false);
		foreach (VD_Terrain autoPaint in autoPaints) autoPaint.PaintAll(autoPaint.autoPaintColor);
	}

	public void ResetNumRepaintsThisFrame () {
		numRepaintsThisFrame = 0;
	}

	/// <summary>
	/// Whether the quad may be painted over the auto paints. Only the eraser gets through, and not on
	/// a permanent one; the auto paints it touches are marked to repaint. spritePaintingColor becomes
	/// the colour of the auto paint hit.
	/// </summary>
	public bool CheckAutoPaints (TerrainColor paintingColor, VD_Quad paintQuad, ref TerrainColor spritePaintingColor) {
		bool canPaint = true;
		foreach (VD_Terrain autoPaint in autoPaints) {
			if (!autoPaint.GetQuad().Intersects(paintQuad)) continue;
			spritePaintingColor = autoPaint.autoPaintColor;
			if (paintingColor == TerrainColor.Black && !autoPaint.permanentAutoPaint) {
				if (!markedAutoPaints.Contains(autoPaint)) markedAutoPaints.Add(autoPaint);
			}
			else {
				canPaint = false;
			}
		}
		return canPaint;
	}

	public bool HasPermanentAutoPaints (VD_Terrain terrain) {
		return terrain.IsAutoPaint() && terrain.permanentAutoPaint;
	}

	// A repaint gives the removed paint back, so nothing counts as removed any more.
	public void RepaintMarkedAutoPaints (VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad) {
		if (markedAutoPaints.Contains(terrain) && Repaint(terrain)) {
			markedAutoPaints.Remove(terrain);
			totalRemovedPaintQuad = null;
		}
	}

	public void RepaintAutoPaintsOfTerrain (VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad) {
		if (terrain.IsAutoPaint() && Repaint(terrain)) totalRemovedPaintQuad = null;
	}

	private bool Repaint (VD_Terrain autoPaint) {
		if (numRepaintsThisFrame >= maxRepaintsPerFrame) return false;
		numRepaintsThisFrame++;
		autoPaint.PaintAll(autoPaint.autoPaintColor);
		return true;
	}

	// Flashing shows the auto paints white instead of their colour.
	public void SetAllAutoPaintsFlashing (bool flashing) {
		foreach (VD_Terrain autoPaint in autoPaints) {
			if (autoPaint.renderer != null) autoPaint.renderer.material.color = flashing ? Color.white : gameWorldManager.GetAssetColor(autoPaint.autoPaintColor);
		}
	}

	public void StartCheckPointEffect () {
		SetAllAutoPaintsFlashing(true);
	}

	// The auto paints the effect wiped beyond this frame's repaints come back in the next frames.
	public void UpdateCheckPointEffect () {
		foreach (VD_Terrain autoPaint in autoPaints) {
			if (autoPaint.GetNumberOfPaintings() == 0) Repaint(autoPaint);
		}
	}

	public void EndCheckPointEffect () {
		SetAllAutoPaintsFlashing(false);
		foreach (VD_Terrain autoPaint in autoPaints) {
			if (autoPaint.GetNumberOfPaintings() == 0) autoPaint.PaintAll(autoPaint.autoPaintColor);
		}
	}
}
