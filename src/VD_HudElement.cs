using UnityEngine;

/// <summary>
/// Base for everything the HUD manager shows, focuses and navigates between.
/// </summary>
public class VD_HudElement : MonoBehaviour {

	protected float clickQuadOffsetBottom;
	protected float clickQuadOffsetLeft;
	protected float clickQuadOffsetRight;
	protected float clickQuadOffsetTop;
	protected VD_HudManager hudManager;
	public bool isAddedToHudManager;
	public bool isInitialized;
	protected bool isTouchable;
	public VD_HudElement mDownHudElement;
	public VD_HudElement mLeftHudElement;
	protected VD_HudElement mRightAuxHudElement;
	public VD_HudElement mRightHudElement;
	public VD_HudElement mUpHudElement;
	protected VD_Quad quad;
	protected float zOrder;

	public virtual void ApplyHudElementEffects () {
		throw new System.NotImplementedException();
	}

	public void DoClick (int frames) {
		throw new System.NotImplementedException();
	}

	public virtual void ForceHide () {
		throw new System.NotImplementedException();
	}

	public virtual void Hide () {
		throw new System.NotImplementedException();
	}

	public virtual void Initialize () {
		throw new System.NotImplementedException();
	}

	public bool isElementActivated () {
		throw new System.NotImplementedException();
	}

	protected bool isElementPressDown () {
		throw new System.NotImplementedException();
	}

	protected bool isElementPressUpAndFingerReleased () {
		throw new System.NotImplementedException();
	}

	public virtual void OnAddedToHudManager () {
		throw new System.NotImplementedException();
	}

	public virtual void OnFocus () {
		throw new System.NotImplementedException();
	}

	public virtual void OnRemovedFromHudManager () {
		throw new System.NotImplementedException();
	}

	public virtual void OnUnfocus () {
		throw new System.NotImplementedException();
	}

	protected void RecalculateHudQuad () {
		throw new System.NotImplementedException();
	}

	public virtual void Reset () {
		throw new System.NotImplementedException();
	}

	public void SetCanControl (bool canControl) {
		throw new System.NotImplementedException();
	}

	protected virtual void SetClickQuad () {
		throw new System.NotImplementedException();
	}

	protected virtual void SetRotation () {
		throw new System.NotImplementedException();
	}

	protected virtual void SetScale () {
		throw new System.NotImplementedException();
	}

	public virtual void Show () {
		throw new System.NotImplementedException();
	}

	public virtual void Update () {
		throw new System.NotImplementedException();
	}
}
