using UnityEngine;

/// <summary>
/// HUD button: shows its normal, touched (pressed) or selected (focused) mesh and plays its sound when pressed.
/// </summary>
public class VD_HudButton : VD_HudElementTextured {

	protected VD_AudioManager audioManager;
	protected bool isSelected;
	protected bool isTouched;
	protected Vector2 meshDimensions;
	protected MeshFilter meshFilter;
	protected Mesh normalMesh;
	protected Mesh selectedMesh;
	protected string soundOnPressed;
	protected Mesh touchedMesh;

	public override void Initialize() {
		audioManager = FindObjectOfType(typeof(VD_AudioManager)) as VD_AudioManager;

		// As with VD_HudText, a button without an AudioSource plays the clip named after it.
		AudioSource audioSource = GetComponent<AudioSource>();
		soundOnPressed = audioSource != null ? audioSource.clip.name : name;

		meshFilter = GetComponent<MeshFilter>();
		normalMesh = meshFilter.sharedMesh;
		touchedMesh = normalMesh;
		selectedMesh = normalMesh;
		SetInitialMeshAndDimensions();

		base.Initialize();
	}

	protected virtual void SetInitialMeshAndDimensions() {
		meshFilter.sharedMesh = normalMesh;
		meshDimensions = CalculateMeshDimensions();
	}

	public override void Reset() {
		base.Reset();
		isTouched = false;
		isSelected = false;
		UpdateMesh();
	}

	public override void OnFocus() {
		base.OnFocus();
		SetSelected(true);
	}

	public override void OnUnfocus() {
		base.OnUnfocus();
		SetSelected(false);
	}

	public virtual void SetTouched(bool touched) {
		isTouched = touched;
		UpdateMesh();
	}

	public virtual void SetSelected(bool selected) {
		isSelected = selected;
		UpdateMesh();
	}

	/// <summary>
	/// Touched wins over selected, selected over normal.
	/// </summary>
	private void UpdateMesh() {
		if (isTouched)
			meshFilter.sharedMesh = touchedMesh;
		else if (isSelected)
			meshFilter.sharedMesh = selectedMesh;
		else
			meshFilter.sharedMesh = normalMesh;
	}

	public override void ApplyHudElementEffects() {
		SetTouched(isElementActivated());

		if (isElementPressDown())
			PlaySound();
	}

	/// <summary>
	/// Called when a direction key is pressed while this button has the focus, before the focus moves; buttons that
	/// answer to the keys themselves (sliders, world arrows) override it.
	/// </summary>
	public virtual void OnTryToMoveFocus() {
	}

	protected void PlaySound() {
		audioManager.PlayFx(soundOnPressed, gameObject, true);
	}
}
