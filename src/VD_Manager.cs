/*
 * Initialize clears canStartUpdating and StartUpdating sets it; subclasses such as VD_Profiler
 * return early in Update until it is set.
 */
using UnityEngine;

public class VD_Manager : MonoBehaviour {

	protected bool canStartUpdating;
	
	public virtual void Initialize () {
		
		canStartUpdating = false;
	}
	
	public virtual void StartUpdating () {
		
		canStartUpdating = true;
	}
	
	public virtual bool IsMinigameController () {
		return false;
	}
}
