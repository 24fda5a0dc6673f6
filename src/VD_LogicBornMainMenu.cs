using UnityEngine;

/// <summary>
/// The hero standing on the main menu: hidden when the main menu is left, back on screen when it returns.
/// </summary>
public class VD_LogicBornMainMenu : VD_Logic {

	private VD_MenuManager menuManager;
	private bool isHidden;

	public override void Initialize() {
		base.Initialize();
		menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
	}

	public void Hide() {
		SetVisible(false);
	}

	protected override LogicState UpdateState() {
		if (isHidden && menuManager.GetGameState() == GameState.MainMenu)
			SetVisible(true);

		return currentState;
	}

	private void SetVisible(bool visible) {
		isHidden = !visible;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = visible;
	}
}
