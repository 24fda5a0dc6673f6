using UnityEngine;

/// <summary>
/// One localised text and its voice. The text follows the language selected at call time.
/// </summary>
public class VD_Text {

	private VD_TextManager textManager;
	private string[] texts;
	private AudioSource voice;

	public VD_Text (VD_TextManager textManager, string[] texts, AudioSource voice) {
		this.textManager = textManager;
		this.texts = texts;
		this.voice = voice;
	}

	public string GetText () {
		return texts[(int)textManager.GetSelectedLanguage()];
	}

	public AudioSource GetVoice () {
		return voice;
	}
}
