/// <summary>
/// Trigger activated by Born.
/// </summary>
public class VD_LogicBornTrigger : VD_Logic {

	public bool IsActivated () {
		throw new System.NotImplementedException();
	}
}
