using UnityEngine;

/// <summary>
/// HUD light spark behind a focus point: it turns and pulses while shown, grows from nothing to its base scale when
/// shown and shrinks away when hidden, at the speeds of its parameters.
/// </summary>
public class VD_HudFocusPointLightSpark : VD_HudFocusPoint {

	private VD_HudLightSparkElementParameters parameters = new VD_HudLightSparkElementParameters();
	// 0 hidden .. 1 at the base scale, and the way it goes (1 showing, -1 hiding, 0 still).
	private float progress;
	private float direction;
	private float time;

	public void SetFocusPoint (Vector2 focusPosition, float zOffset, HudAlignment alignment, VD_HudLightSparkElementParameters parameters) {
		this.parameters = parameters;
		SetFocusPoint(focusPosition, zOffset);
	}

	public override void Show () {
		base.Show();
		direction = 1;
	}

	public override void Hide () {
		direction = -1;
	}

	public override void ForceHide () {
		base.ForceHide();
		progress = 0;
		direction = 0;
	}

	/// <summary>
	/// The rotation speed is in radians a second; the auto scaling adds autoScalingAmount of the scale, up and down,
	/// autoScalingSpeed times a second.
	/// </summary>
	public override void ApplyHudElementEffects () {
		if (direction == 0 && progress == 0) return;

		float transitionSpeed = direction > 0 ? parameters.scalingTransitionSpeedShow : parameters.scalingTransitionSpeedHide;
		progress = Mathf.Clamp01(progress + direction * transitionSpeed * Time.deltaTime);
		if (progress == 0) {
			ForceHide();
			return;
		}

		time += Time.deltaTime;
		transform.Rotate(0, 0, parameters.rotationSpeed * Mathf.Rad2Deg * Time.deltaTime);
		float scale = parameters.baseScale * progress * (1 + parameters.autoScalingAmount * Mathf.Sin(time * parameters.autoScalingSpeed * 2 * Mathf.PI));
		transform.localScale = new Vector3(scale, scale, 1);
	}
}
