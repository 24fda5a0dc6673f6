using UnityEngine;

/// <summary>
/// A text in the level, hidden until something enables it (a tutorial, once done).
/// </summary>
public class VD_TextDisplay : MonoBehaviour {

	void Start () {
		renderer.enabled = false;
	}

	public void ActivateTextEnabler () {
		renderer.enabled = true;
	}
}
