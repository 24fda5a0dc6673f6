using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the level's screens and which one the camera is on. A level marks its screens with the
/// children of its "Screens" object, in order, each at the centre of a screen of the basic game size.
/// </summary>
public class VD_ScreenManager : VD_Manager {

	public List<VD_Screen> levelScreens;
	public bool usingBlackBorders;
	public bool usingBlackBordersDefault;

	private int currentScreen;
	private VD_GameCamera gameCamera;
	private VD_GameWorldManager gameWorldManager;

	public override void Initialize () {
		base.Initialize();
		gameCamera = FindObjectOfType(typeof(VD_GameCamera)) as VD_GameCamera;
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		levelScreens = new List<VD_Screen>();
	}

	public void InitializeLevelScreens () {
		levelScreens.Clear();
		currentScreen = 0;
		GameObject screens = GameObject.Find("Screens");
		if (screens == null) return;
		Vector2 screenSize = VD_ConfigurationManager.GetInstance().GetBasicGameSize();
		for (int i = 0; i < screens.transform.childCount; i++) {
			levelScreens.Add(new VD_Screen(i, screens.transform.GetChild(i).position, screenSize, gameCamera.transform.position.z));
		}
	}

	public int GetCurrentScreenNumber () {
		return currentScreen;
	}

	public VD_Screen GetScreen (int screenNumber) {
		if (screenNumber < 0 || screenNumber >= levelScreens.Count) return null;
		return levelScreens[screenNumber];
	}

	public VD_Screen GetScreenByPosition (Vector3 position) {
		foreach (VD_Screen screen in levelScreens) {
			if (screen.Contains(position)) return screen;
		}
		return null;
	}

	/// <summary>
	/// The screen holding the position. Outside every screen it stays on the current one, and a level
	/// without screens gets one where the camera already is, so the camera keeps still.
	/// </summary>
	public VD_Screen CalculateScreenByPosition (Vector3 position, bool setAsCurrent) {
		VD_Screen screen = GetScreenByPosition(position);
		if (screen == null) {
			if (levelScreens.Count > 0) return levelScreens[currentScreen];
			return new VD_Screen(-1, gameCamera.transform.position, Vector2.zero, gameCamera.transform.position.z);
		}
		if (setAsCurrent && screen.GetNumber() != currentScreen) {
			currentScreen = screen.GetNumber();
			gameWorldManager.OnScreenChange(screen);
		}
		return screen;
	}

	// The camera jumps to the screen of the checkpoint the hero respawns at.
	public void ResetCameraPosition () {
		gameCamera.ForceCameraPos(CalculateScreenByPosition(gameWorldManager.GetCurrentCheckPointRespawnPosition(), true).CalculateCamPos());
	}

	public void ReturnToLastCheckPoint (CameraMode cameraMode) {
		gameCamera.ChangeCameraMode(cameraMode, false);
	}
}
