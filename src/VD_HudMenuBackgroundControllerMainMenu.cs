using UnityEngine;

/// <summary>
/// Drives the main-menu void (VD_MainMenuVoid on the same object) through the void transitions of the menu manager:
/// it zooms in when the main menu opens a sub-menu and out on the way back, then lets the menu go on to the state
/// that waited for it. The menu backgrounds below it come back into view with it (a level reset hides them).
/// </summary>
public class VD_HudMenuBackgroundControllerMainMenu : VD_HudMenuBackgroundController {

	private VD_MenuManager menuManager;
	private VD_MainMenuVoid mainMenuVoid;
	private VD_MenuBackground menuBackground;
	private bool transitionStarted;

	void Start() {
		mainMenuVoid = GetComponent<VD_MainMenuVoid>();
		menuBackground = GetComponentInChildren<VD_MenuBackground>();
	}

	/// <summary>
	/// A transition state counts from the moment the menu enters it, so the menu waits for this controller.
	/// </summary>
	public bool IsDoingAnimation() {
		return IsInVoidTransition() || mainMenuVoid.IsDoingAnimation();
	}

	private bool IsInVoidTransition() {
		if (menuManager == null)
			menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;

		GameState state = menuManager.GetGameState();
		return state == GameState.VoidTransitionInside || state == GameState.VoidTransitionOutside;
	}

	void Update() {
		if (!IsInVoidTransition()) {
			transitionStarted = false;
			return;
		}

		if (!transitionStarted) {
			transitionStarted = true;
			if (menuManager.GetGameState() == GameState.VoidTransitionInside)
				mainMenuVoid.GoInsideVoid();
			else
				mainMenuVoid.GoOutsideVoid();

			if (menuBackground != null)
				menuBackground.SetVisible();
		}
		else if (!mainMenuVoid.IsDoingAnimation()) {
			transitionStarted = false;
			menuManager.SetGameState(menuManager.GetNextGameState());
		}
	}
}
