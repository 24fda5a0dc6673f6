using UnityEngine;

/// <summary>
/// Base of the game's logic objects: a state machine the world manager steps each frame through UpdateLogic, with
/// pause and the Initialize/Reset messages.
/// </summary>
public class VD_Logic : MonoBehaviour {

	protected LogicState currentState;
	protected VD_GameWorldManager gameWorldManager;
	protected bool isInitialized;
	protected bool isPaused;
	public bool updateOnlyIfInsidePhysicsRadium;

	public virtual void Initialize() {
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		isPaused = false;
		isInitialized = true;
	}

	public bool IsInitialized() {
		return isInitialized;
	}

	/// <summary>
	/// Back to the starting state; ChangeState runs so the subclass sets up that state.
	/// </summary>
	public virtual void Reset() {
		ChangeState(LogicState.Idle);
	}

	public void UpdateLogic() {
		if (!isInitialized || isPaused)
			return;

		LogicState newState = UpdateState();
		if (newState != currentState)
			ChangeState(newState);
	}

	protected virtual LogicState UpdateState() {
		return currentState;
	}

	protected virtual void ChangeState(LogicState newState) {
		currentState = newState;
	}

	public virtual void Pause() {
		isPaused = true;
	}

	public virtual void Unpause() {
		isPaused = false;
	}

	/// <summary>
	/// Unity message; subclasses that follow other objects after every Update override it.
	/// </summary>
	public virtual void LateUpdate() {
	}

	public Vector3 GetPositionToCheckPhysicsRadium() {
		return transform.position;
	}
}
