// Stand-in for Unity's coroutine types: Engine.Frame steps each running coroutine once its wait is over.
using System;
using System.Collections;

namespace UnityEngine;

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal string methodName;  // set when started by name, for StopCoroutine(name)
	internal bool done;
	IEnumerator routine;
	float resumeAt;
	int lastFrame;

	Coroutine() { }

	// Runs up to the first yield at once, as Unity does.
	internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
		var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
		Engine.coroutines.Add(c);
		c.Step();
		return c;
	}

	// `yield return null` (or anything but WaitForSeconds) waits for the next frame.
	void Step() {
		lastFrame = Time.frameCount;
		try {
			if (!routine.MoveNext()) { done = true; return; }
		} catch (Exception e) {
			done = true;
			Engine.Report(e);
			return;
		}
		resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
	}

	internal static void StepAll() {
		foreach (var c in Engine.coroutines.ToArray()) {
			if (c.done) continue;
			var go = c.owner.gameObject;
			if (c.owner.destroyed || go.destroyed || !go.active) c.done = true;  // they stop with their object
			else if (c.lastFrame != Time.frameCount && Time.time + Engine.TimeEpsilon >= c.resumeAt) c.Step();
		}
		Engine.coroutines.RemoveAll(c => c.done);
	}
}
