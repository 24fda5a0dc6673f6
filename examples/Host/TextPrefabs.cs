using UnityEngine;

namespace Host {

	/// <summary>
	/// What the TextManager prefab's inspector holds: blank placeholder fonts with their materials (Russian ones for
	/// Russian), the HUD texts' character size and the voice prefab the Menu pack's "voice" text names.
	/// </summary>
	public static class TextPrefabs {

		public static void Fill (GameObject textManagerPrefab) {
			VD_TextManager textManager = textManagerPrefab.GetComponent<VD_TextManager>();
			textManager.characterSize = 24;  // as Hud.Label sets it
			textManager.NormalFont = Font("NormalFont", out textManager.NormalFontMaterial);
			textManager.NormalFontRussian = Font("NormalFontRussian", out textManager.NormalMaterialRussian);
			textManager.SelectedFont = Font("SelectedFont", out textManager.SelectedFontMaterial);
			textManager.SelectedFontRussian = Font("SelectedFontRussian", out textManager.SelectedFontMaterialRussian);

			GameObject voice = new GameObject("VoiceTest", typeof(VD_Voice), typeof(AudioSource));
			voice.GetComponent<AudioSource>().clip = new AudioClip("VoiceTest", 2f);
			voice.GetComponent<AudioSource>().playOnAwake = false;
			textManager.voicePrefabs = new GameObject[] { Engine.MakePrefab(voice) };
		}

		static Font Font (string name, out Material material) {
			material = new Material(name);
			return new Font(name) { material = material };
		}
	}
}
