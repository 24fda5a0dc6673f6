/// <summary>
/// Handles the auto-paint areas that paint or repaint terrain on their own.
/// </summary>
public class VD_LogicAutoPaintManager {

	public bool CheckAutoPaints (TerrainColor paintingColor, VD_Quad paintQuad, ref TerrainColor spritePaintingColor) {
		throw new System.NotImplementedException();
	}

	public void EndCheckPointEffect () {
		throw new System.NotImplementedException();
	}

	public bool HasPermanentAutoPaints (VD_Terrain terrain) {
		throw new System.NotImplementedException();
	}

	public void Initialize (VD_BrushManager brushManager, VD_GameCamera gameCamera, VD_GameWorldManager gameWorldManager, VD_ScreenManager screenManager) {
		throw new System.NotImplementedException();
	}

	public void InitializeLevel () {
		throw new System.NotImplementedException();
	}

	public void RepaintAutoPaintsOfTerrain (VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad) {
		throw new System.NotImplementedException();
	}

	public void RepaintMarkedAutoPaints (VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad) {
		throw new System.NotImplementedException();
	}

	public void Reset () {
		throw new System.NotImplementedException();
	}

	public void ResetNumRepaintsThisFrame () {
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
