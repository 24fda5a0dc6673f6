/// <summary>
/// Settings of a VD_HudFocusPointLightSpark.
/// </summary>
public class VD_HudLightSparkElementParameters {

	public float autoScalingAmount;
	public float autoScalingSpeed;
	public float baseScale;
	public float rotationSpeed;
	public float scalingTransitionSpeedHide;
	public float scalingTransitionSpeedShow;
}
