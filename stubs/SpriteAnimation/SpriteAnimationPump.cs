// Stand-in for the sprite animation package: SpriteAnimationPump, the one scene object whose Update advances
// every playing sprite. Without a pump in the scene nothing animates, as with the real package.
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimationPump : MonoBehaviour {
	static readonly List<SpriteBase> sprites = new List<SpriteBase>();

	// Sprites join when they start playing and leave once stopped, finished, paused or destroyed.
	internal static void Add(SpriteBase s) { if (!s.pumped) { s.pumped = true; sprites.Add(s); } }

	void Update() {
		var list = sprites.ToArray();
		sprites.Clear();
		foreach (var s in list) s.pumped = false;
		foreach (var s in list) {
			if (s == null) continue; // destroyed (UnityEngine.Object's == reports it as null)
			s.StepAnim(Time.deltaTime);
			if (s.IsAnimating()) Add(s);
		}
	}
}
