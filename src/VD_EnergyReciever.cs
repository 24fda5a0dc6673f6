using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receiver of electricity: powered while a generator's yellow paint reaches it. When yellow paint
/// is cut on its path it asks that generator for the path again.
/// </summary>
public class VD_EnergyReciever : MonoBehaviour {

	public Vector2 size = new Vector2(32, 32);

	private VD_EnergyGenerator generator;
	private List<VD_Quad> path = new List<VD_Quad>();
	private bool isPowered;

	public bool IsPowered () {
		return isPowered;
	}

	/// <summary>
	/// A generator's path: it powers this receiver when one of its paintings touches it. Only the
	/// generator that powers it can take the power away.
	/// </summary>
	public void SetPath (VD_EnergyGenerator from, List<VD_Quad> generatorPath) {
		VD_Quad area = new VD_Quad(transform.position, size.x, size.y);
		if (Touches(generatorPath, area)) {
			generator = from;
			path = generatorPath;
			isPowered = true;
		}
		else if (from == generator) {
			generator = null;
			path = new List<VD_Quad>();
			isPowered = false;
		}
	}

	private static bool Touches (List<VD_Quad> quads, VD_Quad area) {
		foreach (VD_Quad q in quads) {
			if (VD_PhysicsManager.Touch(q, area)) return true;
		}
		return false;
	}

	// The player's brush cut yellow paint.
	public void CheckIfElectricityPathHasBeenCut (VD_Quad paintQuad) {
		CheckPath(paintQuad, true);
	}

	// The level itself took yellow paint away (a checkpoint, a background): no sound.
	public void CheckIfElectricityPathHasBeenCutOutside (VD_Quad paintQuad) {
		CheckPath(paintQuad, false);
	}

	private void CheckPath (VD_Quad paintQuad, bool playSound) {
		if (!isPowered || !Intersects(path, paintQuad)) return;
		generator.RestartPathFinding();
		if (!isPowered && playSound) {
			(FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager).PlayFx("ElectricityCut", gameObject);
		}
	}

	private static bool Intersects (List<VD_Quad> quads, VD_Quad paintQuad) {
		foreach (VD_Quad q in quads) {
			if (q.Intersects(paintQuad)) return true;
		}
		return false;
	}
}
