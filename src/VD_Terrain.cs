using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of level terrain: a solid box centred on the object that can be painted. Backgrounds are
/// boxes behind the level that take no paint and stop nothing; an auto paint keeps itself painted in
/// its colour.
/// </summary>
public class VD_Terrain : MonoBehaviour {

	public Vector2 size = new Vector2(256, 64);
	public bool isBackground;
	public TerrainColor autoPaintColor = TerrainColor.NonTraspasableNonPaintable;
	public bool permanentAutoPaint;
	public bool magentaSpawner;

	// The paint on this terrain, a list of painted quads a colour; colours never overlap.
	private List<VD_Quad>[] paintings;

	public bool IsSolid () {
		return !isBackground;
	}

	public bool IsAutoPaint () {
		return autoPaintColor != TerrainColor.NonTraspasableNonPaintable;
	}

	public List<VD_Quad> GetPaintings (TerrainColor color) {
		if (paintings == null) {
			paintings = new List<VD_Quad>[(int) TerrainColor.NonTraspasableNonPaintable];
			for (int i = 0; i < paintings.Length; i++) paintings[i] = new List<VD_Quad>();
		}
		return paintings[(int) color];
	}

	public int GetNumberOfPaintings () {
		int n = 0;
		for (TerrainColor c = TerrainColor.Blue; c < TerrainColor.NonTraspasableNonPaintable; c++) n += GetPaintings(c).Count;
		return n;
	}

	public void ClearPaint () {
		for (TerrainColor c = TerrainColor.Blue; c < TerrainColor.NonTraspasableNonPaintable; c++) GetPaintings(c).Clear();
	}

	// Covers the whole terrain in one colour, as auto paints and magenta spawners are.
	public void PaintAll (TerrainColor color) {
		ClearPaint();
		GetPaintings(color).Add(new VD_Quad(transform.position, size.x, size.y));
	}
}
