using System.Globalization;
using UnityEngine;

namespace Host {

	/// <summary>
	/// The audio objects: the songs on the AudioManager prefab, the menu manager's alert and click sounds, and the
	/// Settings screen's audio elements (the three volume sliders with their knob and preview sound, the sound
	/// checkbox and the label). Clips are blank placeholders with a length.
	/// </summary>
	public static class AudioHud {

		public static void FillPrefabs () {
			Prefabs.AudioManager.GetComponent<VD_AudioManager>().songs = new AudioClip[] {
				new AudioClip("Menu", 180f), new AudioClip("World00-Level01", 150f), new AudioClip("World01-Level01", 150f), new AudioClip("World05-Level03", 150f) };
			Source(Prefabs.MenuManager, "FxAlert", 1f, false);
			Source(Prefabs.MenuManager, "FxClick", 0.2f, false);
		}

		// The HUD camera the elements are built under.
		static Transform root;

		public static void Build (Transform hud) {
			root = hud;
			Hud.Label("AudioLabel", root, 0.3f, 0.46f);
			VD_HudSlidingBarSFX sfx = Bar<VD_HudSlidingBarSFX>("SettingsHudSlidingBarSFX", 0.4f);
			sfx.NotSelectedBall = new Mesh("Ball", 24, 24);
			sfx.SelectedBall = new Mesh("BallSelected", 24, 24);
			VD_HudSlidingBarMusic music = Bar<VD_HudSlidingBarMusic>("SettingsHudSlidingBarMusic", 0.33f);
			music.NotSelectedBall = sfx.NotSelectedBall;
			music.SelectedBall = sfx.SelectedBall;
			VD_HudSlidingBarVoice voice = Bar<VD_HudSlidingBarVoice>("SettingsHudSlidingBarVoice", 0.26f);
			voice.NotSelectedBall = sfx.NotSelectedBall;
			voice.SelectedBall = sfx.SelectedBall;

			VD_HudButtonSoundCheckbox sound = Hud.Textured<VD_HudButtonSoundCheckbox>("HudPauseButtonSoundCheckbox", root, 0.75f, 0.33f, 48, 48);
			sound.normalMeshMUTE = sound.touchedMeshMUTE = sound.selectedMeshMUTE = new Mesh("SoundMuted", 48, 48);
			sound.normalMeshUNMUTE = sound.touchedMeshUNMUTE = sound.selectedMeshUNMUTE = new Mesh("SoundOn", 48, 48);

			Hud.Column(sfx, music, voice);
			sound.mUpHudElement = sound.mLeftHudElement = voice;
			foreach (VD_HudButtonSelectLanguage language in Object.FindObjectsOfType(typeof(VD_HudButtonSelectLanguage)))
				language.mDownHudElement = sfx;
			sfx.mUpHudElement = GameObject.Find("LanguageButtonEnglish").GetComponent<VD_HudElement>();
		}

		/// <summary>
		/// A bar with its knob child and the looping effect it previews.
		/// </summary>
		static T Bar<T> (string name, float y) where T : VD_HudSlidingBar {
			T bar = Hud.Textured<T>(name, root, 0.45f, y, 256, 12);
			Hud.Marker(bar, "HudSlidingBarValue");
			Source(bar.gameObject, "Born_Paint", 2f, true);
			return bar;
		}

		static void Source (GameObject go, string clip, float length, bool loop) {
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = new AudioClip(clip, length);
			source.loop = loop;
			source.playOnAwake = false;
		}

		/// <summary>
		/// The song and the three volumes, for the host's state print.
		/// </summary>
		public static string[] Describe () {
			VD_AudioManager audio = Object.FindObjectOfType(typeof(VD_AudioManager)) as VD_AudioManager;
			VD_Song song = Object.FindObjectOfType(typeof(VD_Song)) as VD_Song;
			if (audio == null || song == null)
				return new string[0];
			AudioSource source = song.GetComponent<AudioSource>();
			string state = source.isPlaying ? "playing" : source.isPaused ? "paused" : "stopped";
			return new[] { string.Format(CultureInfo.InvariantCulture, "  audio: song {0} {1} at {2:0.00} | fx {3:0.00} music {4:0.00} voice {5:0.00}{6}",
				source.clip != null ? source.clip.name : "-", state, source.volume, audio.GetFXVolume(), audio.GetSongVolume(),
				audio.GetVoiceVolume(), audio.IsSoundDisabled() ? " | sound disabled" : "") };
		}
	}
}
