/*
 * Pulsing scale animation: each LateUpdate sets the scale to initialScale times currentScale, plus
 * a sine oscillation. GoInsideVoid grows currentScale toward maxScale and GoOutsideVoid shrinks it
 * toward normalScale. Force jumps straight to the end of whichever move is running.
 */
using UnityEngine;

public class VD_MainMenuVoid : VD_Logic {

	private Vector3 initialScale;
	private float currentScale;
	private bool goingInsideVoid 		= false;
	private bool goingOutsideVoid 		= false;

	private bool moveNormal				= false;

	public float scaleVariationPerc		= 0.2f;
	public float scalingSpeed			= 0.1f;
	
	public float goInsideSpeed			= 1;
	public float goOutsideSpeed			= 1;
	
	public float maxScale				= 2;
	
	public float normalScale			= 1;
	
	public override void Reset() {
		base.Reset();
		
		currentScale 						= 1;
		
		goingInsideVoid 					= false;
		goingOutsideVoid 					= false;
	}

	public override void Initialize() {
		base.Initialize();

		initialScale						= transform.localScale;
	}

	public override void LateUpdate() {
		base.LateUpdate();
		
		/*
		 * Logic for going inside the void
		 */
		if(goingInsideVoid) {
			// With goInsideSpeed 1 at 60 frames per second, currentScale rises by about 0.017 per
			// frame, so going from 1 to maxScale 2 takes about one second; it is then clamped and
			// the move stops.
			currentScale 								+= goInsideSpeed * Time.deltaTime;
			
			if(currentScale > maxScale) {
				currentScale							= maxScale;
				
				goingInsideVoid 						= false;
			}
			
			transform.localScale 						= initialScale * currentScale;
		}
		/*
		 * Logic for going outside the void
		 */
		else if(goingOutsideVoid) {
			currentScale 								-= goOutsideSpeed * Time.deltaTime;
			
			if(currentScale < normalScale) {
				currentScale							= normalScale;
				
				goingOutsideVoid 						= false;
			}
			
			transform.localScale 						= initialScale * currentScale;
		}
		
		// Runs every frame. With currentScale 2 and scaleVariationPerc 0.2, the scale swings
		// between 1.6 and 2.4 times initialScale, with a period of 2π/scalingSpeed seconds.
		transform.localScale = (initialScale * currentScale) + (initialScale * currentScale) * scaleVariationPerc * Mathf.Sin(Time.time * scalingSpeed);
	}
	
	public void Force() {
		/*
		 * Logic for going inside the void
		 */
		if(goingInsideVoid) {
			currentScale								= maxScale;
			
			goingInsideVoid 							= false;
		}
		/*
		 * Logic for going outside the void
		 */
		else if(goingOutsideVoid) {
			currentScale								= normalScale;
			
			goingOutsideVoid 							= false;
		}
	}
	
	public bool IsDoingAnimation() {
		return (goingInsideVoid || goingOutsideVoid);
	}
	
	public void GoInsideVoid() {
		goingInsideVoid 								= true;
		goingOutsideVoid 								= false;
	}
	
	public void GoOutsideVoid() {
		goingOutsideVoid								= true;
		goingInsideVoid 								= false;		
	}
}
