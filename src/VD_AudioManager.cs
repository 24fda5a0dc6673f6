using UnityEngine;

/// <summary>
/// Plays and controls the songs, sound effects and voices.
/// </summary>
public class VD_AudioManager : VD_Manager {

	public void AddGameObjectFx (GameObject fxGameObject) {
		throw new System.NotImplementedException();
	}

	public void AddGameObjectVoice (GameObject voiceGameObject) {
		throw new System.NotImplementedException();
	}

	public void DestroySongGameObject () {
		throw new System.NotImplementedException();
	}

	public void DisablePlayFX () {
		throw new System.NotImplementedException();
	}

	public void EnablePlayFX () {
		throw new System.NotImplementedException();
	}

	public void FadeOutAllFxSounds () {
		throw new System.NotImplementedException();
	}

	public void FadeOutSong () {
		throw new System.NotImplementedException();
	}

	public float GetFXVolume () {
		throw new System.NotImplementedException();
	}

	public float GetSongVolume () {
		throw new System.NotImplementedException();
	}

	public float GetVoiceVolume () {
		throw new System.NotImplementedException();
	}

	public void InitializeLevelFx () {
		throw new System.NotImplementedException();
	}

	public void InitializeLevelVoices () {
		throw new System.NotImplementedException();
	}

	public bool IsFxPlaying (string fxName, GameObject gameObjectWhereFxComesFrom) {
		throw new System.NotImplementedException();
	}

	public bool IsSongPaused () {
		throw new System.NotImplementedException();
	}

	public bool IsSoundDisabled () {
		throw new System.NotImplementedException();
	}

	public void Pause () {
		throw new System.NotImplementedException();
	}

	public void PauseSong () {
		throw new System.NotImplementedException();
	}

	public void PlayCurrentSong () {
		throw new System.NotImplementedException();
	}

	public void PlayFx (string fxName, GameObject gameObjectWhereFxComesFrom) {
		throw new System.NotImplementedException();
	}

	public void PlayFx (string fxName, GameObject gameObjectWhereFxComesFrom, bool ignorePosition) {
		throw new System.NotImplementedException();
	}

	public void PlayFx (string fxName, GameObject gameObjectWhereFxComesFrom, bool ignorePosition, bool fadeIn) {
		throw new System.NotImplementedException();
	}

	public void PlaySong (string songName, bool loop) {
		throw new System.NotImplementedException();
	}

	public void PlayVoice (string voiceName, GameObject gameObjectWhereVoiceComesFrom, bool ignorePosition) {
		throw new System.NotImplementedException();
	}

	public void PreventFxFromPausing (string fxName, GameObject gameObjectWhereFxComesFrom) {
		throw new System.NotImplementedException();
	}

	public void RemoveGameObjectFx (GameObject fxGameObject) {
		throw new System.NotImplementedException();
	}

	public void RemoveGameObjectVoice (GameObject voiceGameObject) {
		throw new System.NotImplementedException();
	}

	public void RestartSong () {
		throw new System.NotImplementedException();
	}

	public void SetFXVolume (float volume) {
		throw new System.NotImplementedException();
	}

	public void SetSongVolume (float volume) {
		throw new System.NotImplementedException();
	}

	public void SetSoundDisabled (bool disabled) {
		throw new System.NotImplementedException();
	}

	public void SetVoiceVolume (float volume) {
		throw new System.NotImplementedException();
	}

	public void StopAllFxSounds () {
		throw new System.NotImplementedException();
	}

	public void StopFx (string fxName, GameObject gameObjectWhereFxComesFrom) {
		throw new System.NotImplementedException();
	}

	public void StopFx (string fxName, GameObject gameObjectWhereFxComesFrom, bool fadeOut) {
		throw new System.NotImplementedException();
	}

	public void StopVoice (string voiceName, GameObject gameObjectWhereVoiceComesFrom) {
		throw new System.NotImplementedException();
	}

	public void Unpause () {
		throw new System.NotImplementedException();
	}

	public void UpdateAudio () {
		throw new System.NotImplementedException();
	}
}
