using UnityEngine;

/// <summary>
/// Receiver of electricity that checks whether its path from a generator has been cut.
/// </summary>
public class VD_EnergyReciever : MonoBehaviour {

	public void CheckIfElectricityPathHasBeenCut (VD_Quad paintQuad) {
		throw new System.NotImplementedException();
	}

	public void CheckIfElectricityPathHasBeenCutOutside (VD_Quad paintQuad) {
		throw new System.NotImplementedException();
	}
}
