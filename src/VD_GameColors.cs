using UnityEngine;

/// <summary>
/// Colour table of the worlds, their assets and the hero's aura.
/// </summary>
public class VD_GameColors : MonoBehaviour {

	// One colour a world (0 to 5) for its assets, and one a TerrainColor for the paint.
	public Color[] worldColors = { Color.white, new Color(0.6f, 0.8f, 1f), new Color(0.7f, 1f, 0.7f), new Color(0.9f, 0.8f, 0.6f), new Color(1f, 0.7f, 0.6f), new Color(1f, 1f, 0.7f) };
	public Color[] paintColors = { Color.black, Color.blue, Color.green, new Color(0.55f, 0.35f, 0.15f), Color.red, Color.yellow, Color.magenta };
	public float auraAlpha = 0.5f;

	public Color GetAssetColor (int worldNumber) {
		return worldColors[Mathf.Clamp(worldNumber, 0, worldColors.Length - 1)];
	}

	public Color GetAssetColor (TerrainColor color) {
		return paintColors[(int) color];
	}

	/// <summary>
	/// The aura shows the paint colour; with no colour (the eraser) it takes the world's colour.
	/// </summary>
	public Color GetBornAuraColor (int worldNumber, TerrainColor color) {
		Color aura = color == TerrainColor.Black ? GetAssetColor(worldNumber) : GetAssetColor(color);
		aura.a = auraAlpha;
		return aura;
	}
}
