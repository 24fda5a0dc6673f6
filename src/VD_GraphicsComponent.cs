using UnityEngine;

/// <summary>
/// Base for the components that draw a game object.
/// </summary>
public class VD_GraphicsComponent : MonoBehaviour {

	protected bool isEnabled;

	public virtual void Disable () {
		throw new System.NotImplementedException();
	}

	public virtual void Enable () {
		throw new System.NotImplementedException();
	}

	public virtual void Initialize () {
		throw new System.NotImplementedException();
	}

	public virtual bool IsAutomaticallyActivated () {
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
}
