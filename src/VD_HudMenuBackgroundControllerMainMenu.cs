/// <summary>
/// Menu background controller of the main menu.
/// </summary>
public class VD_HudMenuBackgroundControllerMainMenu : VD_HudMenuBackgroundController {

	public bool IsDoingAnimation () {
		throw new System.NotImplementedException();
	}
}
