// Stand-in for Unity's audio types (state only, no audio device): clips have a length, sources a play position.
namespace UnityEngine;

public sealed class AudioClip : Object {
	public AudioClip(string name, float length) { this.name = name; this.length = length; }
	public float length { get; }
}

public class AudioSource : Behaviour {
	float vol = 1;

	public AudioClip clip { get; set; }
	public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
	public float pitch { get; set; } = 1;
	public bool loop { get; set; }
	public bool mute { get; set; }
	public bool playOnAwake { get; set; } = true;
	public bool isPlaying { get; private set; }
	public bool isPaused { get; private set; }
	public float time { get; set; }

	public void Play() {
		if (!isPaused) time = 0;
		isPaused = false;
		isPlaying = clip != null;
	}
	public void Pause() {
		if (!isPlaying) return;
		isPlaying = false;
		isPaused = true;
	}
	public void Stop() { isPlaying = isPaused = false; time = 0; }

	// Called by Engine.Frame; a non-looping clip stops at its end.
	internal void Advance(float dt) {
		if (!isPlaying || clip is null) return;
		time += dt;
		if (time < clip.length) return;
		if (loop && clip.length > 0) time %= clip.length;
		else Stop();
	}

	internal override void CopyFrom(Component source) {
		base.CopyFrom(source);
		var s = (AudioSource)source;
		clip = s.clip; vol = s.vol; pitch = s.pitch; loop = s.loop; mute = s.mute; playOnAwake = s.playOnAwake;
	}
}
