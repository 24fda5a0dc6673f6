/// <summary>
/// Born as shown in the main menu.
/// </summary>
public class VD_LogicBornMainMenu : VD_Logic {

	public void Hide () {
		throw new System.NotImplementedException();
	}
}
