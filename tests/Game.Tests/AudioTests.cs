using UnityEngine;
using Xunit;

public class AudioTests {

	VD_AudioManager audio;
	GameObject hero;

	AudioSource Source (string name, Transform parent, params System.Type[] types) {
		GameObject go = new GameObject(name, types);
		go.transform.parent = parent;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(name, 10f);
		return source;
	}

	AudioSource Song () {
		return ((VD_Song) Object.FindObjectOfType(typeof(VD_Song))).GetComponent<AudioSource>();
	}

	void Run (int frames) {
		for (int i = 0; i < frames; i++) { Engine.Frame(); audio.UpdateAudio(); }
	}

	void NewScene () {
		Engine.Reset();
		Debug.echo = false;
		audio = new GameObject("AudioManager").AddComponent<VD_AudioManager>();
		audio.songs = new[] { new AudioClip("Menu", 60f) };
		audio.Initialize();
		audio.StartUpdating();
		hero = new GameObject("Hero");
		Source("Steps", hero.transform);
		Source("Jump", hero.transform);
		Source("voice", null, typeof(VD_Voice));
		audio.PlaySong("Menu", true);
		audio.InitializeLevelFx();
		audio.InitializeLevelVoices();
	}

	[Fact]
	public void VolumesApplyToNewSoundsAndMuteKeepsThem () {
		NewScene();
		audio.SetFXVolume(0.3f);
		audio.SetSongVolume(0.6f);
		audio.SetVoiceVolume(0.5f);
		AudioSource steps = hero.transform.FindChild("Steps").GetComponent<AudioSource>();
		AudioSource voice = GameObject.Find("voice").GetComponent<AudioSource>();
		audio.PlayFx("Steps", hero, false);
		audio.PlayVoice("voice", voice.gameObject, true);
		Assert.Equal(new[] { 0.3f, 0.6f, 0.5f }, new[] { steps.volume, Song().volume, voice.volume });

		audio.SetSoundDisabled(true);
		Assert.Equal(new[] { 0f, 0f, 0f }, new[] { steps.volume, Song().volume, voice.volume });
		Assert.Equal(0.6f, audio.GetSongVolume());
		audio.SetSoundDisabled(false);
		Assert.Equal(new[] { 0.3f, 0.6f, 0.5f }, new[] { steps.volume, Song().volume, voice.volume });
	}

	[Fact]
	public void PauseKeepsWhatPreventFxFromPausingNamed () {
		NewScene();
		AudioSource steps = hero.transform.FindChild("Steps").GetComponent<AudioSource>();
		AudioSource jump = hero.transform.FindChild("Jump").GetComponent<AudioSource>();
		audio.PlayFx("Steps", hero, false);
		audio.PlayFx("Jump", hero, false);
		audio.PreventFxFromPausing("Jump", hero);

		audio.Pause();
		Assert.True(audio.IsSongPaused());
		Assert.True(steps.isPaused && Song().isPaused);
		Assert.True(jump.isPlaying);

		audio.Unpause();
		Assert.False(audio.IsSongPaused());
		Assert.True(steps.isPlaying && Song().isPlaying);
	}

	[Fact]
	public void FadesReachZeroAndStop () {
		NewScene();
		AudioSource steps = hero.transform.FindChild("Steps").GetComponent<AudioSource>();
		audio.PlayFx("Steps", hero, false, true);
		Assert.Equal(0f, steps.volume);
		Run(30);
		Assert.InRange(steps.volume, 0.3f, 0.7f);
		Run(60);
		Assert.Equal(audio.GetFXVolume(), steps.volume);

		audio.StopFx("Steps", hero, true);
		audio.FadeOutSong();
		Run(1);
		Assert.True(steps.isPlaying && Song().isPlaying);
		Run(60);
		Assert.False(steps.isPlaying || Song().isPlaying);
		Assert.Equal(0f, Song().volume);
	}
}
