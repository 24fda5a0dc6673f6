using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of level terrain: a solid box centred on the object that can be painted. Backgrounds are
/// boxes behind the level that stop nothing and take no paint while active; an auto paint keeps
/// itself painted in its colour; a magenta spawner may start painted (see VD_SpawnerMagentaManager).
/// </summary>
public class VD_Terrain : MonoBehaviour {

	public Vector2 size = new Vector2(256, 64);
	public bool isBackground;
	public TerrainColor autoPaintColor = TerrainColor.NonTraspasableNonPaintable;
	public bool permanentAutoPaint;
	public bool magentaSpawner;

	// The paint on this terrain: painted quads by colour (Black, the eraser, has none). Painting a
	// colour takes the other colours away under it, so colours never overlap.
	private List<VD_Quad>[] paintings;

	public VD_Quad GetQuad () {
		return new VD_Quad(transform.position, size.x, size.y);
	}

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

	// The colour painted at the point, Black where there is none.
	public TerrainColor GetColorAt (Vector3 point) {
		for (TerrainColor c = TerrainColor.Blue; c < TerrainColor.NonTraspasableNonPaintable; c++) {
			foreach (VD_Quad q in GetPaintings(c)) {
				if (q.Contains(point)) return c;
			}
		}
		return TerrainColor.Black;
	}

	/// <summary>
	/// Paints the part of the quad that lies on this terrain; the eraser only takes paint away. The
	/// paint taken away grows removed (its bounds), and cutYellow tells when some was yellow. True
	/// when a new painting was laid.
	/// </summary>
	public bool Paint (VD_Quad quad, TerrainColor color, ref VD_Quad removed, ref bool cutYellow) {
		VD_Quad part = GetQuad().Intersection(quad);
		if (part == null) return false;
		for (TerrainColor c = TerrainColor.Blue; c < TerrainColor.NonTraspasableNonPaintable; c++) {
			if (c == color) continue;
			List<VD_Quad> list = GetPaintings(c);
			for (int i = list.Count - 1; i >= 0; i--) {
				if (!list[i].Intersects(part)) continue;
				removed = removed == null ? list[i] : removed.Union(list[i]);
				cutYellow |= c == TerrainColor.Yellow;
				list.RemoveAt(i);
			}
		}
		if (color == TerrainColor.Black || GetColorAt(part.center) == color) return false;
		GetPaintings(color).Add(part);
		return true;
	}

	// Covers the whole terrain in one colour, as auto paints and magenta spawners are.
	public void PaintAll (TerrainColor color) {
		ClearPaint();
		GetPaintings(color).Add(GetQuad());
	}

	public void ClearPaint () {
		for (TerrainColor c = TerrainColor.Blue; c < TerrainColor.NonTraspasableNonPaintable; c++) GetPaintings(c).Clear();
	}
}
