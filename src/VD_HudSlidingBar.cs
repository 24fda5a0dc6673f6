/// <summary>
/// Base for the HUD sliders (volumes, mouse sensitivity).
/// </summary>
public class VD_HudSlidingBar : VD_HudButton {

	protected VD_InputManager inputManager;
	protected bool mForceSelectedMesh;

	protected void ForceToZero () {
		throw new System.NotImplementedException();
	}

	protected virtual void OnUpdateSlidingBarValue (float slidingValue) {
		throw new System.NotImplementedException();
	}

	protected void SetSlidingBarValue (float slidingValue) {
		throw new System.NotImplementedException();
	}
}
