using UnityEngine;

/// <summary>
/// Colour table of the worlds, their assets and the hero's aura.
/// </summary>
public class VD_GameColors : MonoBehaviour {

	public Color GetAssetColor (int worldNumber) {
		throw new System.NotImplementedException();
	}

	public Color GetAssetColor (TerrainColor color) {
		throw new System.NotImplementedException();
	}

	public Color GetBornAuraColor (int worldNumber, TerrainColor color) {
		throw new System.NotImplementedException();
	}
}
