/*
 * Drives the game's audio settings and manager through TestGame: the music, effects and voice
 * sliders, the mute checkbox, pausing and fades. Each test boots to the main menu and then steps
 * it with scripted mouse, key and frame commands or calls the managers directly. Volumes are read
 * back from the AudioSources, which are found by clip name. A helper turns a slider knob's
 * position into its share of the bar, so a knob can be compared with the volume it sets.
 */
using System;
using UnityEngine;
using Xunit;

public class AudioTests {

	static VD_AudioManager Audio () {
		return TestGame.Manager<VD_AudioManager>();
	}

	static AudioSource Song () {
		return TestGame.Manager<VD_Song>().GetComponent<AudioSource>();
	}

	/// <summary>
	/// Picks the AudioSource on go whose clip has this name; Array.Find gives null when none
	/// matches, so a later .volume or .isPlaying throws instead of failing an assert.
	/// </summary>
	static AudioSource Source (GameObject go, string clip) {
		return Array.Find(go.GetComponents<AudioSource>(), s => s.clip.name == clip);
	}

	static GameObject Bar (string name) {
		return GameObject.Find(name);
	}

	// The knob's share of its 256-pixel bar.
	static float Knob (string bar) {
		// The knob's local x runs from -128 to 128 across the bar, so adding 128 and dividing by
		// 256 maps it to 0..1; for example x = -64 gives 64 / 256 = 0.25.
		return (Bar(bar).transform.FindChild("HudSlidingBarValue").localPosition.x + 128) / 256;
	}

	static void AssertKnobs (float sfx, float music, float voice) {
		Assert.Equal(sfx, Knob("SettingsHudSlidingBarSFX"), 2);
		Assert.Equal(music, Knob("SettingsHudSlidingBarMusic"), 2);
		Assert.Equal(voice, Knob("SettingsHudSlidingBarVoice"), 2);
	}

	[Fact]
	public void DraggingTheMusicSliderSetsTheSongVolumeAndMutePinsTheSliders () {
		TestGame.BootToMainMenu();
		TestGame.Run("click SettingsButton", "frames 120");
		Assert.True(TestGame.OnHud("SettingsHudSlidingBarMusic"));

		// The bar spans x 332.8..588.8 on screen; the knob follows the held mouse to a quarter of it.
		TestGame.Run("mouse SettingsHudSlidingBarMusic", "press", "mouse 396.8 253");
		// 396.8 - 332.8 = 64 pixels of the bar's 256, which is 0.25; the test expects that value
		// in the manager, the song source and the knob alike.
		Assert.Equal(0.25f, Audio().GetSongVolume(), 2);
		Assert.Equal(0.25f, Song().volume, 2);
		Assert.Equal(0.25f, Knob("SettingsHudSlidingBarMusic"), 2);
		// While the knob is held, the music bar plays its Born_Paint sample, and the release below
		// is expected to stop it.
		Assert.True(Source(Bar("SettingsHudSlidingBarMusic"), "Born_Paint").isPlaying);
		TestGame.Run("release");
		Assert.False(Source(Bar("SettingsHudSlidingBarMusic"), "Born_Paint").isPlaying);
		// Return on the focused bar leaves the knob where it is, wherever the mouse is.
		TestGame.Run("mouse 10 10", "key enter");
		Assert.Equal(0.25f, Audio().GetSongVolume(), 2);

		// Mutes, then drags the voice knob to x 500, which would be (500 - 332.8) / 256 ≈ 0.65 if
		// the drag took effect; after unmuting the voice reads the same 0.8 as the untouched
		// effects bar, so a drag made while muted is expected to change nothing.
		TestGame.Run("click HudPauseButtonSoundCheckbox", "mouse SettingsHudSlidingBarVoice", "press", "mouse 500 199", "release");
		Assert.True(Audio().IsSoundDisabled());
		Assert.Equal(0f, Song().volume);
		AssertKnobs(0f, 0f, 0f);

		TestGame.Run("click HudPauseButtonSoundCheckbox");
		// Unmuting brings the song back to the 0.25 set before the mute, so the stored volumes
		// outlive it.
		Assert.Equal(0.25f, Song().volume, 2);
		AssertKnobs(0.8f, 0.25f, 0.8f);
	}

	[Fact]
	public void VolumesApplyToSoundsStartedLater () {
		TestGame.BootToMainMenu();
		GameObject menu = TestGame.Manager<VD_MenuManager>().gameObject;
		AudioSource voice = TestGame.Manager<VD_TextManager>().GetText("Menu", "voice").GetVoice();
		Audio().SetFXVolume(0.3f);
		Audio().SetVoiceVolume(0.5f);
		Audio().PlayFx("FxClick", menu, true);
		Audio().PlayVoice(voice.clip.name, voice.gameObject, true);
		// Sounds started after the setters take the effects and voice levels that were set, not
		// the levels in place when their sources were made.
		Assert.Equal(new[] { 0.3f, 0.5f }, new[] { Source(menu, "FxClick").volume, voice.volume });

		Audio().SetSoundDisabled(true);
		Audio().PlayFx("FxAlert", menu, true);
		Assert.Equal(0f, Source(menu, "FxAlert").volume);
		Audio().SetSoundDisabled(false);
		// FxAlert was started silent while sound was off; unmuting gives it the effects level, and
		// the song returns to 0.8, a level this test never set.
		Assert.Equal(new[] { 0.3f, 0.3f, 0.8f }, new[] { Source(menu, "FxAlert").volume, Source(menu, "FxClick").volume, Song().volume });
	}

	[Fact]
	public void PauseKeepsWhatPreventFxFromPausingNamed () {
		TestGame.BootToMainMenu();
		VD_GameWorldManager world = TestGame.Manager<VD_GameWorldManager>();
		GameObject bar = Bar("SettingsHudSlidingBarSFX");
		GameObject menu = TestGame.Manager<VD_MenuManager>().gameObject;
		world.PlayFx("Born_Paint", bar);
		world.PlayFx("FxAlert", menu);
		world.PreventFxFromPausing("FxAlert", menu);

		world.Pause();
		Assert.True(Audio().IsSongPaused());
		Assert.True(Song().isPaused && Source(bar, "Born_Paint").isPaused);
		Assert.True(Source(menu, "FxAlert").isPlaying);

		// A sound stopped while paused stays stopped.
		world.PlayFx("FxClick", menu);
		world.StopFx("Born_Paint", bar);
		// FxClick, started while paused, is expected to be playing after Unpause, like the song.
		world.Unpause();
		Assert.False(Audio().IsSongPaused());
		Assert.True(Song().isPlaying && Source(menu, "FxClick").isPlaying);
		Assert.False(Source(bar, "Born_Paint").isPlaying);
	}

	[Fact]
	public void FadesReachTheirVolumeOrZeroAndStop () {
		TestGame.BootToMainMenu();
		VD_GameWorldManager world = TestGame.Manager<VD_GameWorldManager>();
		AudioSource paint = Source(Bar("SettingsHudSlidingBarSFX"), "Born_Paint");
		world.PlayFx("Born_Paint", paint.gameObject, true, true);
		Assert.Equal(0f, paint.volume);
		TestGame.Run("frames 30");
		// The effect starts at volume 0 and, after 30 frames, is only part way up; the next 30
		// frames take it to the 0.8 effects level.
		Assert.InRange(paint.volume, 0.3f, 0.7f);
		TestGame.Run("frames 30");
		Assert.Equal(0.8f, paint.volume);

		world.StopFx("Born_Paint", paint.gameObject, true);
		world.FadeOutSong();
		TestGame.Run("frames 30");
		Assert.True(paint.isPlaying && Song().isPlaying);
		TestGame.Run("frames 30");
		// A fade-out still plays after 30 frames and is stopped by 60, for the effect and the song
		// alike.
		Assert.False(paint.isPlaying || Song().isPlaying);
	}
}
