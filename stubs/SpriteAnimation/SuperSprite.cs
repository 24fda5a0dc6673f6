// Stand-in for the sprite animation package: SuperSprite and SuperSpriteAnim. A SuperSprite's animations live
// on its PackedSprite children (one per sheet); playing one shows that child, hides the other sheets and
// plays the named animation on it.
using UnityEngine;

public class SuperSpriteAnim {
	public string name;
	public int index;          // position in the owning SuperSprite's animations array
	public string spriteName;  // name of the child GameObject holding the PackedSprite
	public string animName;    // animation played on that sprite

	internal PackedSprite sprite; // resolved when played

	public SuperSpriteAnim() { }
	public SuperSpriteAnim(string name, string spriteName, string animName) {
		this.name = name; this.spriteName = spriteName; this.animName = animName;
	}

	UVAnimation Anim { get { return sprite == null ? null : sprite.GetAnim(animName); } }

	public int GetCurrentPosition() { var a = Anim; return a == null ? 0 : a.GetCurPosition(); }
	public int GetFrameCount() { var a = Anim; return a == null ? 0 : a.GetFrameCount(); }
	public void PlayInReverse(bool reverse) { Anim?.SetDirection(reverse); }
	public void SetCurFrame(int frame) { Anim?.SetCurrentFrame(frame); }
	public void SetInverted(bool inverted) { if (sprite != null) sprite.isFlipped = inverted; }

	internal SuperSpriteAnim Copy(int i) { var a = (SuperSpriteAnim)MemberwiseClone(); a.index = i; a.sprite = null; return a; }
}

public class SuperSprite : MonoBehaviour {
	public delegate void AnimCompleteDelegate(SuperSprite sprite);

	public SuperSpriteAnim[] animations = new SuperSpriteAnim[0];
	public int defaultAnim;
	public bool playDefaultAnimOnStart;

	SuperSpriteAnim[] own; // per-instance copies, as in SpriteBase (clones share the public array)
	SuperSpriteAnim cur;
	AnimCompleteDelegate onComplete;

	void Start() { if (playDefaultAnimOnStart) PlayAnim(defaultAnim, false); }

	SuperSpriteAnim[] Anims() {
		if (own == null || animations != own) {
			var src = animations ?? new SuperSpriteAnim[0];
			own = new SuperSpriteAnim[src.Length];
			for (int i = 0; i < src.Length; i++) own[i] = src[i]?.Copy(i);
			animations = own;
		}
		return own;
	}

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { onComplete = del; }
	public SuperSpriteAnim GetCurAnim() { return cur; }
	public SuperSpriteAnim GetAnim(string name) {
		foreach (var a in Anims()) if (a != null && a.name == name) return a;
		return null;
	}

	public void PlayAnim(int i, bool flip) { var a = Anims(); if (i >= 0 && i < a.Length) Play(a[i], flip, false); }
	public void PlayAnim(string name, bool flip) { Play(GetAnim(name), flip, false); }
	public void PlayAnimInReverse(string name, bool flip) { Play(GetAnim(name), flip, true); }
	public void PauseAnim() { if (cur?.sprite != null) cur.sprite.PauseAnim(); }
	public void UnpauseAnim() { if (cur?.sprite != null) cur.sprite.UnpauseAnim(); }

	void Play(SuperSpriteAnim a, bool flip, bool reverse) {
		if (a == null) return;
		Transform child = transform.FindChild(a.spriteName);
		a.sprite = child == null ? null : child.GetComponent<PackedSprite>();
		if (a.sprite == null) { Debug.LogWarning("SuperSprite " + name + ": no sprite '" + a.spriteName + "'"); return; }
		if (cur != null && cur != a && cur.sprite != null && cur.sprite != a.sprite) cur.sprite.StopAnim();
		foreach (Transform t in transform) {
			var sheet = t.GetComponent<PackedSprite>();
			if (sheet != null) sheet.gameObject.active = sheet == a.sprite;
		}
		cur = a;
		a.sprite.superSpriteDone = s => { if (cur == a) onComplete?.Invoke(this); };
		if (reverse) a.sprite.PlayAnimInReverse(a.animName, flip); else a.sprite.DoAnim(a.animName, flip);
	}
}
