using UnityEngine;

/// <summary>
/// Trigger that changes to the next level: the hero walks on by itself while the screen fades to
/// black, then the next level loads.
/// </summary>
public class VD_LogicChangeLevel : VD_LogicBornTrigger {

	public string nextLevel;
	public MoveDirection exitDirection = MoveDirection.Right;

	private VD_HudLoading hudLoading;

	public override void Initialize () {
		base.Initialize();
		hudLoading = GameObject.Find("HudLoading").GetComponent<VD_HudLoading>();
	}

	// A reset level (or a reset button) stops a change under way.
	public void CancelChangeLevel () {
		if (currentState == LogicState.Wake) {
			gameWorldManager.GetBorn().SetAutoMove(false, MoveDirection.Stop);
			ChangeState(LogicState.Idle);
		}
	}

	protected override LogicState UpdateState () {
		if (currentState == LogicState.Idle && IsActivated()) return LogicState.Wake;
		if (currentState == LogicState.Wake && hudLoading.IsOpaque()) return LogicState.Disactivated;
		return currentState;
	}

	protected override void ChangeState (LogicState newState) {
		if (newState == LogicState.Wake) {
			gameWorldManager.GetBorn().SetAutoMove(true, exitDirection);
			hudLoading.SetColor(LoadingColor.Black);
			hudLoading.Show(true, false);
		}
		else if (newState == LogicState.Disactivated && currentState == LogicState.Wake) {
			gameWorldManager.LoadLevel(nextLevel, true);
		}
		base.ChangeState(newState);
	}
}
