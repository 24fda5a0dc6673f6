using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the level's backgrounds: those on the current screen are active and refuse every colour
/// (not the eraser). Paint that reached a background while its screen was not shown is taken away
/// when the camera gets there.
/// </summary>
public class VD_LogicBackgorundManager {

	private List<VD_Terrain> backgrounds;
	private List<VD_Terrain> activeBackgrounds;
	private bool activatedLastFrame;
	private VD_PhysicsManager physicsManager;
	private VD_ScreenManager screenManager;

	public void Initialize (VD_BrushManager brushManager, VD_GameWorldManager gameWorldManager, VD_PhysicsManager physicsManager, VD_GameCamera gameCamera, VD_ScreenManager screenManager) {
		this.physicsManager = physicsManager;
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

	/// <summary>
	/// Once a frame: the backgrounds of the current screen become active, the others not.
	/// </summary>
	public void UpdateBackgorunds () {
		VD_Screen screen = screenManager.GetScreen(screenManager.GetCurrentScreenNumber());
		activatedLastFrame = false;
		foreach (VD_Terrain background in backgrounds) {
			bool active = screen != null && screen.Contains(background.transform.position);
			if (active && !activeBackgrounds.Contains(background)) {
				activeBackgrounds.Add(background);
				activatedLastFrame = true;
			}
			else if (!active) {
				activeBackgrounds.Remove(background);
			}
		}
	}

	public bool HasActivatedBackGorundsLastFrame () {
		return activatedLastFrame;
	}

	// True when the colour hits an active background, so the paint is refused.
	public bool CheckBackgorunds (TerrainColor paintingColor, VD_Quad paintQuad) {
		foreach (VD_Terrain background in activeBackgrounds) {
			if (background.GetQuad().Intersects(paintQuad)) return true;
		}
		return false;
	}

	public void RemovePossiblePaintings (VD_Screen newScreen) {
		foreach (VD_Terrain background in backgrounds) {
			if (newScreen.Contains(background.transform.position)) physicsManager.RemovePaint(background.GetQuad());
		}
	}
}
