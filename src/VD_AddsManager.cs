/// <summary>
/// Shows the advertisement screens.
/// </summary>
public class VD_AddsManager : VD_Manager {

	public bool IsAddSkipped () {
		throw new System.NotImplementedException();
	}
}
