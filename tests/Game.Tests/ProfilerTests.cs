/*
 * Checks VD_Profiler, which times named sections and logs each section's share of the frames every
 * numberOfFramesBetweenPrints frames. NewProfiler builds one on a reset engine with echo off, so
 * log lines are collected for Debug.TakeLog. It calls Initialize and then StartUpdating, and both
 * must run before any frames.
 */
using UnityEngine;
using Xunit;

public class ProfilerTests {

	static VD_Profiler NewProfiler (int framesBetweenPrints, bool resetTimeEachPrint) {
		Engine.Reset();
		Debug.echo = false;
		VD_Profiler profiler = new GameObject("Profiler").AddComponent<VD_Profiler>();
		profiler.numberOfFramesBetweenPrints = framesBetweenPrints;
		profiler.resetTimeEachPrint = resetTimeEachPrint;
		profiler.Initialize();
		profiler.StartUpdating();
		return profiler;
	}

	[Fact]
	public void TheProfilerOfTheMenuLogsEachSectionsShareEveryThousandFrames () {
		TestGame.Boot("Menu");
		VD_Profiler profiler = TestGame.Manager<VD_Profiler>();
		profiler.StartSection("physics");
		Engine.Frames(500);
		profiler.EndSection("physics");
		Engine.Frames(498);
		// No print yet: the first one only comes on the next frame.
		Assert.DoesNotContain(Debug.TakeLog(), l => l.Contains("---Profiler---"));

		Engine.Frames(1);
		var log = Debug.TakeLog();
		// Half the frames the profiler counted were inside the section, so its share prints as 50.
		Assert.Contains(log, l => l.Contains("framecount: 1000"));
		// Half of the frames since the profiler started were spent in the section.
		Assert.Contains(log, l => l.Contains("physics - 50"));
	}

	[Fact]
	public void ResetTimeEachPrintStartsTheSectionsAgainFromZero () {
		VD_Profiler profiler = NewProfiler(2, true);
		profiler.StartSection("physics");
		Engine.Frames(1);
		profiler.EndSection("physics");
		Engine.Frames(1);
		// The profiler prints every 2 frames; one frame in the section and one outside gives 50 %.
		Assert.Contains(Debug.TakeLog(), l => l.Contains("physics - 50"));

		Engine.Frames(2);
		// With resetTimeEachPrint on, the next two frames count from zero, and no section ran in
		// them, so the share is 0 %.
		Assert.Contains(Debug.TakeLog(), l => l.Contains("physics - 0 %"));
	}
}
