/// <summary>
/// Handles the backgrounds that painting activates.
/// </summary>
public class VD_LogicBackgorundManager {

	public bool CheckBackgorunds (TerrainColor paintingColor, VD_Quad paintQuad) {
		throw new System.NotImplementedException();
	}

	public bool HasActivatedBackGorundsLastFrame () {
		throw new System.NotImplementedException();
	}

	public void Initialize (VD_BrushManager brushManager, VD_GameWorldManager gameWorldManager, VD_PhysicsManager physicsManager, VD_GameCamera gameCamera, VD_ScreenManager screenManager) {
		throw new System.NotImplementedException();
	}

	public void InitializeLevel () {
		throw new System.NotImplementedException();
	}

	public void RemovePossiblePaintings (VD_Screen newScreen) {
		throw new System.NotImplementedException();
	}

	public void Reset () {
		throw new System.NotImplementedException();
	}

	public void UpdateBackgorunds () {
		throw new System.NotImplementedException();
	}
}
