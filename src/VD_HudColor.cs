using UnityEngine;

/// <summary>
/// HUD button of one paint colour: shown while the palette is open, pressing it picks its colour.
/// It can pulse (auto scaling) to draw the eye.
/// </summary>
public class VD_HudColor : VD_HudElementTextured {

	public TerrainColor color;

	protected VD_HudPalette hudPalette;
	private float scalingAmount;
	private float scalingSpeed;
	private float scalingTime;

	public override void Initialize () {
		base.Initialize();
		hudPalette = FindObjectOfType(typeof(VD_HudPalette)) as VD_HudPalette;
	}

	public override void ApplyHudElementEffects () {
		base.ApplyHudElementEffects();
		if (isElementPressUpAndFingerReleased()) OnColorPressed();
		if (scalingAmount != 0) {
			scalingTime += Time.deltaTime;
			SetScale();
			transform.localScale *= 1 + scalingAmount * Mathf.Sin(scalingTime * scalingSpeed * 2 * Mathf.PI);
		}
	}

	protected virtual void OnColorPressed () {
		hudPalette.ActivateFastAccess(color);
	}

	public void SetAutoScaling (float scalingAmount, float scalingSpeed) {
		this.scalingAmount = scalingAmount;
		this.scalingSpeed = scalingSpeed;
		scalingTime = 0;
	}

	public void DisableAutoScaling () {
		scalingAmount = 0;
		SetScale();
	}
}
