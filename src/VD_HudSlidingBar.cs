using UnityEngine;

/// <summary>
/// Base for the HUD sliders (volumes, mouse sensitivity): a value from 0 to 1 shown by the knob child
/// "HudSlidingBarValue", set by dragging along the bar or with the left/right keys while focused.
/// </summary>
public abstract class VD_HudSlidingBar : VD_HudButton {

	// Share of the bar one key press moves the knob.
	public float keyStep = 0.1f;

	protected VD_InputManager inputManager;
	protected bool mForceSelectedMesh;
	private float slidingValue;
	private bool pinned;
	private Transform knob;

	public override void Initialize () {
		
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		knob = transform.FindChild("HudSlidingBarValue");
		base.Initialize();
	}
	
	// The knob keeps its selected look while the bar has the focus.
	public override void OnFocus () {
		
		base.OnFocus();
		mForceSelectedMesh = true;
	}
	
	public override void OnUnfocus () {
		
		base.OnUnfocus();
		mForceSelectedMesh = false;
	}
	
	public override void Show () {
		
		base.Show();
		knob.renderer.enabled = true;
	}
	
	public override void ForceHide () {
		
		base.ForceHide();
		knob.renderer.enabled = false;
	}
	
	// The HUD manager asks the focused bar first: left and right move its knob, not the focus.
	public override void OnTryToMoveFocus () {
		
		base.OnTryToMoveFocus();
		THudDirections direction = hudManager.GetLastDirectionMove();
		if (!pinned && (direction == THudDirections.Left || direction == THudDirections.Right) && hudManager.GetKeyboardPressed(true)) {
			ChangeValue(slidingValue + (direction == THudDirections.Left ? -keyStep : keyStep));
		}
	}
	
	public override void ApplyHudElementEffects () {
		
		// While the mouse button holds the bar the knob follows the mouse along it (HUD space to world through the
		// HUD camera); Return on the focused bar leaves it where it is.
		if (isElementActivated() && !pinned && inputManager.IsMouseButtonHeld(0)) {
			Bounds bar = renderer.bounds;
			float mouseX = inputManager.GetHudMousePosition().x + hudManager.GetHudCamera().transform.position.x - hudManager.halfHudSize.x;
			ChangeValue((mouseX - bar.min.x) / bar.size.x);
		}
		base.ApplyHudElementEffects();
	}
	
	// Places the knob; the owner is not told (it is the owner setting its stored value).
	protected void SetSlidingBarValue (float slidingValue) {
		
		this.slidingValue = Mathf.Clamp01(slidingValue);
		pinned = false;
		Bounds bar = meshFilter.sharedMesh.bounds;
		knob.localPosition = new Vector3(bar.min.x + this.slidingValue * bar.size.x, knob.localPosition.y, knob.localPosition.z);
	}
	
	// Shown at zero while the stored value stays (sound disabled); input waits until a value is set again.
	protected void ForceToZero () {
		
		SetSlidingBarValue(0f);
		pinned = true;
	}
	
	private void ChangeValue (float value) {
		
		float oldValue = slidingValue;
		SetSlidingBarValue(value);
		if (slidingValue != oldValue) OnUpdateSlidingBarValue(slidingValue);
	}
	
	protected abstract void OnUpdateSlidingBarValue (float slidingValue);
}
