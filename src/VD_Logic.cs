using UnityEngine;

/// <summary>
/// Base for the game objects whose behaviour is a state machine updated by the game world manager.
/// </summary>
public class VD_Logic : MonoBehaviour {

	protected LogicState currentState;
	protected VD_GameWorldManager gameWorldManager;
	protected bool isInitialized;
	public bool updateOnlyIfInsidePhysicsRadium;

	protected virtual void ChangeState (LogicState newState) {
		throw new System.NotImplementedException();
	}

	public Vector3 GetPositionToCheckPhysicsRadium () {
		throw new System.NotImplementedException();
	}

	public virtual void Initialize () {
		throw new System.NotImplementedException();
	}

	public bool IsInitialized () {
		throw new System.NotImplementedException();
	}

	public virtual void LateUpdate () {
		throw new System.NotImplementedException();
	}

	public virtual void Pause () {
		throw new System.NotImplementedException();
	}

	public virtual void Reset () {
		throw new System.NotImplementedException();
	}

	public virtual void Unpause () {
		throw new System.NotImplementedException();
	}

	public void UpdateLogic () {
		throw new System.NotImplementedException();
	}

	protected virtual LogicState UpdateState () {
		throw new System.NotImplementedException();
	}
}
