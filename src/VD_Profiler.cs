/*
 * Adds up real elapsed time per named section between StartSection and EndSection calls. Every
 * numberOfFramesBetweenPrints frames it logs each section's share of the time since the last
 * reset, plus managed memory. Initialize must run before any section call, because it creates the
 * dictionaries. Update does nothing until StartUpdating.
 */
using UnityEngine;
using System.Collections.Generic;

public class VD_Profiler : VD_Manager {
	
	public bool activateProfiler = true;
	public int numberOfFramesBetweenPrints = 1000;
	public float minPercToPrint = 0.5f;
	public bool resetTimeEachPrint;
	public bool discardMinimals;
	
	int frameCount;
	
	Dictionary<string, float> profiledTotalTime;
	Dictionary<string, float> profiledTimeEnd;
	Dictionary<string, float> profiledTimeStart;
	
	float elapsedTimeAtLastReset;
	
	public override void Initialize () {
		base.Initialize ();
		
		frameCount = 0;
		elapsedTimeAtLastReset = Time.realtimeSinceStartup;
		
		profiledTotalTime = new Dictionary<string, float>();
		profiledTimeEnd = new Dictionary<string, float>();
		profiledTimeStart = new Dictionary<string, float>();
	}
	
	public void StartSection (string id) {
		if (!activateProfiler) return;
		
		profiledTimeStart[id] = Time.realtimeSinceStartup;
	}
	
	public void EndSection (string id) {
		if (!activateProfiler) return;
		
		profiledTimeEnd[id] = Time.realtimeSinceStartup;
		
		// Requires an earlier StartSection with the same id; otherwise the start lookup throws
		// KeyNotFoundException. A repeated StartSection overwrites the earlier start.
		if (profiledTotalTime.ContainsKey(id)) profiledTotalTime[id] += profiledTimeEnd[id] - profiledTimeStart[id];
		else profiledTotalTime[id] = profiledTimeEnd[id] - profiledTimeStart[id];
	}
	
	public void Update () {
		if (!canStartUpdating) return;
		
		if (!activateProfiler) return;
		
		frameCount ++;
		// With 1000, it prints on frames 1000, 2000 and so on. The value must be nonzero, or the
		// modulo throws DivideByZeroException.
		if ((frameCount % numberOfFramesBetweenPrints) == 0) {
			
			PrintStatus ();
			
			if (resetTimeEachPrint) ResetAllCounters();
		}
	}
	
	private void ResetAllCounters () {
		elapsedTimeAtLastReset = Time.realtimeSinceStartup;
		
		foreach (KeyValuePair<string, float> entry in profiledTimeStart) {
			// Zeroes the total of every id ever started and keeps the keys, so those ids still
			// print, at 0%.
			profiledTotalTime[entry.Key] = 0;
		}
	}
	
	private void PrintStatus () {
		//tenemos que calcular el porcentaje que ocupa cada procesamiento frente al total
		
		Debug.Log ("---Profiler---framecount: " + frameCount +
					" elapsedTime: " + (Time.realtimeSinceStartup - elapsedTimeAtLastReset) +
					" --------------------------------------------------");
		
		foreach (KeyValuePair<string, float> entry in profiledTotalTime) {
			// For example, 0.2 s in a section over 4 s since the last reset gives 5%.
			float percentage = (entry.Value / (Time.realtimeSinceStartup - elapsedTimeAtLastReset)) * 100;
			
			if (!discardMinimals) Debug.Log ("       " + entry.Key + " - " + percentage + " %       " + "elapsedTime " + entry.Value);
			else if (percentage > minPercToPrint) Debug.Log ("       " + entry.Key + " - " + percentage + " %       " + "elapsedTime " + entry.Value);
		}
		
		Debug.Log ("...");
		Debug.Log ("...");
		
		
		// GetTotalMemory(true) forces a garbage collection before measuring, so each print can
		// itself take noticeable time.
		Debug.Log ("Total allocated memory : "
					+ System.GC.GetTotalMemory(true) / (1024.0f * 1024.0f) + " Mb");
	}
	
}
