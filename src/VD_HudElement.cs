using UnityEngine;

/// <summary>
/// Base for everything the HUD manager shows, focuses and navigates between. Off the HUD an element is hidden and
/// inert; on it, it applies its effects every frame from the presses the HUD manager detects.
/// </summary>
public class VD_HudElement : MonoBehaviour {

	public float clickQuadOffsetBottom;
	public float clickQuadOffsetLeft;
	public float clickQuadOffsetRight;
	public float clickQuadOffsetTop;
	protected VD_HudManager hudManager;
	public bool isAddedToHudManager;
	public bool isInitialized;
	// Labels and backgrounds are not touchable: they never take a press or the focus.
	public bool isTouchable = true;
	public VD_HudElement mDownHudElement;
	public VD_HudElement mLeftHudElement;
	public VD_HudElement mRightAuxHudElement;
	public VD_HudElement mRightHudElement;
	public VD_HudElement mUpHudElement;
	protected VD_Quad quad;
	public float zOrder;
	protected bool canControl = true;
	protected Vector3 initialScale;

	public virtual void Initialize() {
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		initialScale = transform.localScale;
		isInitialized = true;

		SetScale();
		SetRotation();
		RecalculateHudQuad();

		if (!isAddedToHudManager)
			ForceHide();
	}

	/// <summary>
	/// Runs on every level reset and each time the element is added to the HUD.
	/// </summary>
	public virtual void Reset() {
		canControl = true;
		RecalculateHudQuad();
	}

	public virtual void Update() {
		if (isInitialized && isAddedToHudManager)
			ApplyHudElementEffects();
	}

	/// <summary>
	/// What the element does with this frame's presses; plain elements (labels, backgrounds) do nothing.
	/// </summary>
	public virtual void ApplyHudElementEffects() {
	}

	/// <summary>
	/// Being added resets the element and shows it; the menus call it again to rebuild an element's look.
	/// </summary>
	public virtual void OnAddedToHudManager() {
		Reset();

		// Reset may take the element off again (a locked language).
		if (isAddedToHudManager)
			Show();
	}

	public virtual void OnRemovedFromHudManager() {
		ForceHide();
	}

	// Hooks: buttons show themselves selected while they have the focus.
	public virtual void OnFocus() {
	}

	public virtual void OnUnfocus() {
	}

	public virtual void Show() {
		if (renderer != null)
			renderer.enabled = true;
	}

	public virtual void Hide() {
		ForceHide();
	}

	public virtual void ForceHide() {
		if (renderer != null)
			renderer.enabled = false;
	}

	public void SetCanControl(bool canControl) {
		this.canControl = canControl;
	}

	public bool CanBeTouched() {
		return isTouchable && canControl;
	}

	public VD_Quad GetClickQuad() {
		return quad;
	}

	/// <summary>
	/// Simulates a press released after the given number of frames.
	/// </summary>
	public void DoClick(int frames) {
		hudManager.DoClick(this, frames);
	}

	public bool isElementActivated() {
		return hudManager.IsActivated(this);
	}

	protected bool isElementPressDown() {
		return hudManager.IsPressDown(this);
	}

	protected bool isElementPressUpAndFingerReleased() {
		return hudManager.IsPressUp(this);
	}

	public void RecalculateHudQuad() {
		if (hudManager != null)
			SetClickQuad();
	}

	/// <summary>
	/// The click quad is the rendered area in HUD space, grown by the click offsets on each side.
	/// </summary>
	protected virtual void SetClickQuad() {
		Bounds bounds = renderer != null ? renderer.bounds : new Bounds(transform.position, Vector3.zero);
		Vector3 quadCenter = bounds.center - hudManager.GetHudCamera().transform.position;

		quadCenter.x += hudManager.halfHudSize.x + (clickQuadOffsetRight - clickQuadOffsetLeft) / 2;
		quadCenter.y += hudManager.halfHudSize.y + (clickQuadOffsetTop - clickQuadOffsetBottom) / 2;
		quadCenter.z = hudManager.hudZposition + zOrder;

		quad = new VD_Quad(quadCenter, bounds.size.x + clickQuadOffsetLeft + clickQuadOffsetRight, bounds.size.y + clickQuadOffsetBottom + clickQuadOffsetTop);
	}

	/// <summary>
	/// Keeps the authored size in design pixels whatever the game size.
	/// </summary>
	protected virtual void SetScale() {
		float factor = VD_ConfigurationManager.GetInstance().GetGameSize().y / VD_ConfigurationManager.GetInstance().GetBasicGameSize().y;
		transform.localScale = new Vector3(initialScale.x * factor, initialScale.y * factor, initialScale.z);
	}

	protected virtual void SetRotation() {
		transform.rotation = hudManager.GetHudCamera().transform.rotation;
	}
}
