/// <summary>
/// HUD button of the challenge mode.
/// </summary>
public class VD_HudButtonChallengeMode : VD_HudButton {

	public float GetCurrentChallengeModeAlpha () {
		throw new System.NotImplementedException();
	}
}
