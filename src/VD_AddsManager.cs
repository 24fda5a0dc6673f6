using UnityEngine;

/// <summary>
/// Shows the ad of the ads screen. The ad network is not rebuilt: the ad here is a plain stand-in that counts as
/// skipped once the player presses a key or clicks, or when its time is up.
/// </summary>
public class VD_AddsManager : VD_Manager {

	public float addDuration = 5;

	private VD_MenuManager menuManager;
	private float addTime;
	private bool addSkipped;

	public override void Initialize() {
		base.Initialize();
		menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
	}

	public bool IsAddSkipped() {
		return addSkipped;
	}

	private void Update() {
		if (!canStartUpdating)
			return;

		// A new ad starts each time the ads screen opens.
		if (menuManager.GetGameState() != GameState.AddsScreen) {
			addTime = 0;
			addSkipped = false;
			return;
		}

		addTime += Time.deltaTime;
		if (Input.anyKeyDown || addTime >= addDuration)
			addSkipped = true;
	}
}
