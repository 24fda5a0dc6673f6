// Stand-in for the sprite animation package: SpriteBase and PackedSprite. Animation state only; nothing is
// drawn, so width/height and the flip flag are kept for the game to read.
using UnityEngine;

public class SpriteBase : MonoBehaviour {
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	public float width, height;
	public UVAnimation[] animations = new UVAnimation[0];
	public bool playAnimOnStart;
	public int defaultAnim;

	// Instantiate copies public fields as they are, so clones would share UVAnimation objects and their
	// playback state: each sprite plays its own copies, made on first use (private, so never cloned).
	UVAnimation[] own;
	UVAnimation cur;
	bool animating, paused, usedBySuperSprite;
	AnimCompleteDelegate onComplete;
	internal AnimCompleteDelegate superSpriteDone; // a SuperSprite's hook, kept apart from the game's delegate
	internal bool pumped;                           // in SpriteAnimationPump's list

	public bool isFlipped { get; internal set; }    // mirrored playback (DoAnim/PlayAnimInReverse flip)

	void Start() { if (playAnimOnStart) PlayAnim(defaultAnim); }

	UVAnimation[] Anims() {
		if (own == null || animations != own) {
			var src = animations ?? new UVAnimation[0];
			own = new UVAnimation[src.Length];
			for (int i = 0; i < src.Length; i++) own[i] = src[i]?.Copy(i);
			animations = own;
		}
		return own;
	}

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { onComplete = del; }
	public UVAnimation GetCurAnim() { return cur; }
	public UVAnimation GetAnim(string name) {
		foreach (var a in Anims()) if (a != null && a.name == name) return a;
		return null;
	}

	public void PlayAnim(int i) { var a = Anims(); if (i >= 0 && i < a.Length) Play(a[i], false, isFlipped); }
	public void PlayAnim(string name) { Play(GetAnim(name), false, isFlipped); }
	public void DoAnim(string name, bool flip) { Play(GetAnim(name), false, flip); }
	public void PlayAnimInReverse(string name, bool flip) { Play(GetAnim(name), true, flip); }

	void Play(UVAnimation a, bool reverse, bool flip) {
		if (a == null) return;
		cur = a; isFlipped = flip; paused = false; animating = true;
		a.Begin(reverse);
		SpriteAnimationPump.Add(this);
	}

	public void StopAnim() { animating = paused = false; cur?.SetCurrentFrame(0); }
	public void PauseAnim() { if (animating) { animating = false; paused = true; } }
	public void UnpauseAnim() { if (paused) { paused = false; animating = true; SpriteAnimationPump.Add(this); } }
	public void SetCurFrame(int frame) { cur?.SetCurrentFrame(frame); }
	public bool IsAnimating() { return animating; }
	public bool IsUsedBySuperSprite() { return usedBySuperSprite; }
	public void SetUsedBySuperSprite(bool used) { usedBySuperSprite = used; }

	// Called by the pump: advances the current animation; at its end, stops and reports it once.
	internal void StepAnim(float dt) {
		if (!animating || cur == null || !cur.Step(dt)) return;
		animating = false;
		onComplete?.Invoke(this);
		superSpriteDone?.Invoke(this);
	}
}

public class PackedSprite : SpriteBase { }
