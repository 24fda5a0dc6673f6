/// <summary>
/// HUD button of one paint colour.
/// </summary>
public class VD_HudColor : VD_HudElement {

	public void SetAutoScaling (float scalingAmount, float scalingSpeed) {
		throw new System.NotImplementedException();
	}
}
