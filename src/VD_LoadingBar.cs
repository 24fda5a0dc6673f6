/*
 * Widens the bar by the load fraction and shifts it right by half that width, so a unit-wide
 * centred mesh keeps its left edge at the start x. For example, 0.5 with maxSize 200 gives width
 * 100 and a shift of 50.
 */
using UnityEngine;

public class VD_LoadingBar : MonoBehaviour {
	
	private Vector3 initialPosition;
	public float maxSize = 200;
	
	// Use this for initialization
	void Start () {
		
		initialPosition = transform.position;
	}

	public void SetPerc (float percentageLoaded) {
		
		//set size
		transform.localScale = new Vector3 (percentageLoaded*maxSize, transform.localScale.y, transform.localScale.z);
		
		//set position
		transform.position = new Vector3 (initialPosition.x + ((percentageLoaded*maxSize)*0.5f), transform.position.y, transform.position.z);
	}
}
