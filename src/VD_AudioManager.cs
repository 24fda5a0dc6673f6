using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays and controls the songs, sound effects and voices.
/// </summary>
public class VD_AudioManager : VD_Manager {

	// The songs the scenes name, found by clip name.
	public AudioClip[] songs = new AudioClip[0];
	public float songVolume = 0.8f;
	public float fxVolume = 0.8f;
	public float voiceVolume = 0.8f;
	// Seconds a fade takes between silence and full volume.
	public float fadeTime = 1f;

	private GameObject songGameObject;
	private AudioSource song;
	private string songName;
	private bool songPaused;
	private bool soundDisabled;
	private bool canPlayFx = true;
	// The sources of each registered object and its children, found by clip name.
	private Dictionary<GameObject, List<AudioSource>> fxObjects = new Dictionary<GameObject, List<AudioSource>>();
	private Dictionary<GameObject, List<AudioSource>> voiceObjects = new Dictionary<GameObject, List<AudioSource>>();
	// Sources fading: true fades in to their volume, false fades out and then stops.
	private Dictionary<AudioSource, bool> fades = new Dictionary<AudioSource, bool>();
	private HashSet<AudioSource> notPausing = new HashSet<AudioSource>();

	/***************************************************************************/
	public void PlaySong (string songName, bool loop) {
		
		// The song object outlives level loads, so a level asking for the song already on lets it go on.
		if (song != null && this.songName == songName) {
			fades.Remove(song);
			song.loop = loop;
			ApplyVolume(song);
			if (!song.isPlaying && !song.isPaused) StartSong();
			return;
		}
		
		DestroySongGameObject();
		songGameObject = new GameObject("Song " + songName, typeof(VD_Song), typeof(AudioSource));
		DontDestroyOnLoad(songGameObject);
		song = songGameObject.GetComponent<AudioSource>();
		this.songName = songName;
		foreach (AudioClip clip in songs) {
			if (clip.name == songName) song.clip = clip;
		}
		song.loop = loop;
		ApplyVolume(song);
		StartSong();
	}
	
	private void StartSong () {
		
		song.Play();
		// A song started while the game is paused waits for Unpause.
		if (songPaused) song.Pause();
	}
	
	public void RestartSong () {
		
		fades.Remove(song);
		ApplyVolume(song);
		song.Stop();
		StartSong();
	}
	
	public void PauseSong () {
		song.Pause();
	}
	
	public void PlayCurrentSong () {
		song.Play();
	}
	
	// The game's pause, not the source's: the sliders play a paused song to preview it and pause it again.
	public bool IsSongPaused () {
		return songPaused;
	}
	
	public void FadeOutSong () {
		fades[song] = false;
	}
	
	public void DestroySongGameObject () {
		
		if (song != null) {
			fades.Remove(song);
			Destroy(songGameObject);
		}
		songGameObject = null;
		song = null;
		songName = null;
	}
	
	/***************************************************************************/
	public void AddGameObjectFx (GameObject fxGameObject) {
		Register(fxObjects, fxGameObject);
	}
	
	public void AddGameObjectVoice (GameObject voiceGameObject) {
		Register(voiceObjects, voiceGameObject);
	}
	
	public void RemoveGameObjectFx (GameObject fxGameObject) {
		fxObjects.Remove(fxGameObject);
	}
	
	public void RemoveGameObjectVoice (GameObject voiceGameObject) {
		voiceObjects.Remove(voiceGameObject);
	}
	
	public void InitializeLevelFx () {
		
		fxObjects.Clear();
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) AddGameObjectFx(go);
	}
	
	public void InitializeLevelVoices () {
		
		voiceObjects.Clear();
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) AddGameObjectVoice(go);
	}
	
	private List<AudioSource> Register (Dictionary<GameObject, List<AudioSource>> registry, GameObject go) {
		
		List<AudioSource> sources = new List<AudioSource>();
		Collect(go.transform, registry == voiceObjects, sources);
		registry[go] = sources;
		return sources;
	}
	
	// Voices carry VD_Voice; the song is neither an fx nor a voice.
	private void Collect (Transform t, bool voices, List<AudioSource> sources) {
		
		foreach (AudioSource source in t.GetComponents<AudioSource>()) {
			if ((source.GetComponent<VD_Voice>() != null) == voices && source.GetComponent<VD_Song>() == null) sources.Add(source);
		}
		foreach (Transform child in t) Collect(child, voices, sources);
	}
	
	private AudioSource Find (Dictionary<GameObject, List<AudioSource>> registry, string clipName, GameObject go) {
		
		List<AudioSource> sources;
		// Objects made after the level scan outside the world manager (a text pack's voices) are registered when first asked for.
		if (!registry.TryGetValue(go, out sources)) sources = Register(registry, go);
		foreach (AudioSource source in sources) {
			if (source != null && source.clip != null && source.clip.name == clipName) return source;
		}
		return null;
	}
	
	private HashSet<AudioSource> All (Dictionary<GameObject, List<AudioSource>> registry) {
		
		HashSet<AudioSource> all = new HashSet<AudioSource>();
		foreach (List<AudioSource> sources in registry.Values) {
			foreach (AudioSource source in sources) {
				if (source != null) all.Add(source);
			}
		}
		return all;
	}
	
	/***************************************************************************/
	public void PlayFx (string fxName, GameObject gameObjectWhereFxComesFrom) {
		PlayFx(fxName, gameObjectWhereFxComesFrom, false, false);
	}
	
	public void PlayFx (string fxName, GameObject gameObjectWhereFxComesFrom, bool ignorePosition) {
		PlayFx(fxName, gameObjectWhereFxComesFrom, ignorePosition, false);
	}
	
	// Every sound plays from the source on the object it comes from, so ignorePosition changes nothing.
	public void PlayFx (string fxName, GameObject gameObjectWhereFxComesFrom, bool ignorePosition, bool fadeIn) {
		if (canPlayFx) Play(Find(fxObjects, fxName, gameObjectWhereFxComesFrom), fadeIn);
	}
	
	public void PlayVoice (string voiceName, GameObject gameObjectWhereVoiceComesFrom, bool ignorePosition) {
		Play(Find(voiceObjects, voiceName, gameObjectWhereVoiceComesFrom), false);
	}
	
	// An object without that clip stays silent (a HUD text without a source asks for its own name).
	private void Play (AudioSource source, bool fadeIn) {
		
		if (source == null) return;
		if (fadeIn) {
			if (!source.isPlaying) source.volume = 0;
			fades[source] = true;
		}
		else {
			fades.Remove(source);
			ApplyVolume(source);
		}
		// A sound already on goes on instead of starting over: the sliders ask for theirs every frame.
		if (!source.isPlaying) source.Play();
	}
	
	public void StopFx (string fxName, GameObject gameObjectWhereFxComesFrom) {
		StopFx(fxName, gameObjectWhereFxComesFrom, false);
	}
	
	public void StopFx (string fxName, GameObject gameObjectWhereFxComesFrom, bool fadeOut) {
		Stop(Find(fxObjects, fxName, gameObjectWhereFxComesFrom), fadeOut);
	}
	
	public void StopVoice (string voiceName, GameObject gameObjectWhereVoiceComesFrom) {
		Stop(Find(voiceObjects, voiceName, gameObjectWhereVoiceComesFrom), false);
	}
	
	private void Stop (AudioSource source, bool fadeOut) {
		
		if (source == null) return;
		if (fadeOut && source.isPlaying) {
			fades[source] = false;
		}
		else {
			fades.Remove(source);
			source.Stop();
		}
	}
	
	public bool IsFxPlaying (string fxName, GameObject gameObjectWhereFxComesFrom) {
		
		AudioSource source = Find(fxObjects, fxName, gameObjectWhereFxComesFrom);
		return source != null && source.isPlaying;
	}
	
	public void PreventFxFromPausing (string fxName, GameObject gameObjectWhereFxComesFrom) {
		
		AudioSource source = Find(fxObjects, fxName, gameObjectWhereFxComesFrom);
		if (source != null) notPausing.Add(source);
	}
	
	public void StopAllFxSounds () {
		foreach (AudioSource source in All(fxObjects)) Stop(source, false);
	}
	
	public void FadeOutAllFxSounds () {
		foreach (AudioSource source in All(fxObjects)) Stop(source, true);
	}
	
	// Off while the world manager precreates its particles, so making them makes no sound.
	public void DisablePlayFX () {
		canPlayFx = false;
	}
	
	public void EnablePlayFX () {
		canPlayFx = true;
	}
	
	/***************************************************************************/
	public void Pause () {
		
		songPaused = true;
		song.Pause();
		HashSet<AudioSource> sources = All(fxObjects);
		sources.UnionWith(All(voiceObjects));
		foreach (AudioSource source in sources) {
			if (!notPausing.Contains(source)) source.Pause();
		}
	}
	
	// Only what is still paused goes on: a sound stopped meanwhile stays stopped.
	public void Unpause () {
		
		songPaused = false;
		HashSet<AudioSource> sources = All(fxObjects);
		sources.UnionWith(All(voiceObjects));
		sources.Add(song);
		foreach (AudioSource source in sources) {
			if (source.isPaused) source.Play();
		}
	}
	
	/***************************************************************************/
	public float GetFXVolume () {
		return fxVolume;
	}
	
	public float GetSongVolume () {
		return songVolume;
	}
	
	public float GetVoiceVolume () {
		return voiceVolume;
	}
	
	public void SetFXVolume (float volume) {
		fxVolume = volume;
		ApplyVolumes();
	}
	
	public void SetSongVolume (float volume) {
		songVolume = volume;
		ApplyVolumes();
	}
	
	public void SetVoiceVolume (float volume) {
		voiceVolume = volume;
		ApplyVolumes();
	}
	
	public bool IsSoundDisabled () {
		return soundDisabled;
	}
	
	// The stored volumes stay as they are, so enabling the sound again brings them back.
	public void SetSoundDisabled (bool disabled) {
		soundDisabled = disabled;
		ApplyVolumes();
	}
	
	private float TargetVolume (AudioSource source) {
		
		if (soundDisabled) return 0f;
		if (source == song) return songVolume;
		return source.GetComponent<VD_Voice>() != null ? voiceVolume : fxVolume;
	}
	
	private void ApplyVolume (AudioSource source) {
		source.volume = TargetVolume(source);
	}
	
	// Fading sources reach the new volume through their fade.
	private void ApplyVolumes () {
		
		HashSet<AudioSource> sources = All(fxObjects);
		sources.UnionWith(All(voiceObjects));
		if (song != null) sources.Add(song);
		foreach (AudioSource source in sources) {
			if (!fades.ContainsKey(source)) ApplyVolume(source);
		}
	}
	
	/***************************************************************************/
	public void UpdateAudio () {
		
		float step = Time.deltaTime / fadeTime;
		foreach (AudioSource source in new List<AudioSource>(fades.Keys)) {
			bool fadingIn = fades[source];
			float target = fadingIn ? TargetVolume(source) : 0f;
			source.volume = Mathf.MoveTowards(source.volume, target, step);
			if (source.volume == target) {
				fades.Remove(source);
				if (!fadingIn) source.Stop();
			}
		}
	}
}
