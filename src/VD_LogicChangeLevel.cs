/// <summary>
/// Trigger that changes to the next level.
/// </summary>
public class VD_LogicChangeLevel : VD_Logic {

	public void CancelChangeLevel () {
		throw new System.NotImplementedException();
	}
}
