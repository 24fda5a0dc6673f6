using UnityEngine;

/// <summary>
/// Moves the menu background between the level-select worlds.
/// </summary>
public class VD_HudMenuBackgroundController : MonoBehaviour {

	public float defaultTransitionTime;

	public float CalculateTransitionTimeToReturnToCenter () {
		throw new System.NotImplementedException();
	}

	public BackgroundMoveDirection GetBackgroundMoveDirection () {
		throw new System.NotImplementedException();
	}

	public void MoveToCenter (bool force, TransitionInfo transitionInfo, float transitionTime) {
		throw new System.NotImplementedException();
	}

	public void MoveToLeft (bool force, float transitionTime) {
		throw new System.NotImplementedException();
	}

	public void MoveToRight (bool force, float transitionTime) {
		throw new System.NotImplementedException();
	}
}
