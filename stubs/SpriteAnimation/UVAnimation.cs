// Stand-in for the sprite animation package: UVAnimation, a named run of frames played at a frame rate.
// Frames are counted, not drawn (the stand-in has no renderer).
using System;

public class UVAnimation {
	public string name;
	public int index;        // position in the owning sprite's animations array
	public int frameCount;
	public float framerate = 15f;   // frames per second
	public int loopCycles;   // 0 = play once, -1 = loop forever, n = n extra cycles
	public bool loopReverse; // at the end of a cycle, turn around (ping-pong) instead of wrapping

	int curFrame, step = 1, cyclesDone;
	float elapsed;           // time spent on the current frame

	public UVAnimation() { }
	public UVAnimation(string name, int frameCount, float framerate, int loopCycles) {
		this.name = name; this.frameCount = frameCount; this.framerate = framerate; this.loopCycles = loopCycles;
	}

	public int GetFrameCount() { return frameCount; }
	public int GetCurPosition() { return curFrame; }
	public void SetCurrentFrame(int frame) { curFrame = Math.Clamp(frame, 0, Math.Max(0, frameCount - 1)); elapsed = 0; }

	internal UVAnimation Copy(int i) { var a = (UVAnimation)MemberwiseClone(); a.index = i; return a; }

	internal void Begin(bool reverse) {
		cyclesDone = 0;
		SetDirection(reverse);
		SetCurrentFrame(reverse ? frameCount - 1 : 0);
	}

	internal void SetDirection(bool reverse) { step = reverse ? -1 : 1; }

	// Advances by dt seconds (one frame every 1/framerate s); true when the animation has just ended,
	// resting on its last frame.
	internal bool Step(float dt) {
		if (framerate <= 0 || frameCount <= 0) return false;
		elapsed += dt;
		float spf = 1f / framerate;
		while (elapsed >= spf) {
			elapsed -= spf;
			int next = curFrame + step;
			if (next >= 0 && next < frameCount) { curFrame = next; continue; }
			if (loopCycles >= 0 && cyclesDone >= loopCycles) { elapsed = 0; return true; }
			cyclesDone++;
			if (loopReverse) { step = -step; curFrame = Math.Clamp(curFrame + step, 0, frameCount - 1); }
			else curFrame = step > 0 ? 0 : frameCount - 1;
		}
		return false;
	}
}
