using UnityEngine;

/// <summary>
/// Shows a text in the level.
/// </summary>
public class VD_TextDisplay : MonoBehaviour {

	public void ActivateTextEnabler () {
		throw new System.NotImplementedException();
	}
}
