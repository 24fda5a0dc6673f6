using UnityEngine;

/// <summary>
/// Trigger activated by Born: a box centred on the object, active while the hero's body is in it.
/// </summary>
public class VD_LogicBornTrigger : VD_Logic {

	public Vector2 size = new Vector2(64, 128);

	public bool IsActivated () {
		VD_LogicBorn born = gameWorldManager.GetBorn();
		return born != null && gameWorldManager.IsBornEnabled() && born.GetBornPhysics().Overlaps(transform.position, size);
	}
}
