/// <summary>
/// HUD button of one profile slot.
/// </summary>
public class VD_HudButtonProfile : VD_HudButton {

	public int profileSlotNumber;

	public void Disable () {
		throw new System.NotImplementedException();
	}
}
