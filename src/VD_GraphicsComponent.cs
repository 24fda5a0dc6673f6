using UnityEngine;

/// <summary>
/// Base for the components that draw a game object.
/// </summary>
public class VD_GraphicsComponent : MonoBehaviour {

	protected bool isEnabled;

	public virtual void Disable () {
		isEnabled = false;
		if (renderer != null) renderer.enabled = false;
	}

	public virtual void Enable () {
		isEnabled = true;
		if (renderer != null) renderer.enabled = true;
	}

	// Hidden until Reset decides, so nothing shows before its logic is set up.
	public virtual void Initialize () {
		Disable();
	}

	/// <summary>
	/// Whether Reset shows the graphic by itself; otherwise its logic (or the HUD) shows it when needed.
	/// </summary>
	public virtual bool IsAutomaticallyActivated () {
		return false;
	}

	// Hook: the sprite subclasses pause their animation.
	public virtual void Pause () {
	}

	public virtual void Reset () {
		if (IsAutomaticallyActivated()) Enable();
	}

	// Hook: the sprite subclasses resume their animation.
	public virtual void Unpause () {
	}
}
