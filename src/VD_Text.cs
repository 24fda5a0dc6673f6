using UnityEngine;

/// <summary>
/// One localised text and its voice.
/// </summary>
public class VD_Text {

	public string GetText () {
		throw new System.NotImplementedException();
	}

	public AudioSource GetVoice () {
		throw new System.NotImplementedException();
	}
}
