using UnityEngine;

/// <summary>
/// Axis-aligned rectangle given by its centre, width and height: click areas in HUD space, painted and removed areas
/// in the world.
/// </summary>
public class VD_Quad {

	public Vector3 center;
	public float width;
	public float height;

	public VD_Quad(Vector3 center, float width, float height) {
		this.center = center;
		this.width = width;
		this.height = height;
	}

	public float GetLeft() { return center.x - width / 2; }

	public float GetRight() { return center.x + width / 2; }

	public float GetBottom() { return center.y - height / 2; }

	public float GetTop() { return center.y + height / 2; }

	public bool Contains(Vector3 point) {
		return point.x >= GetLeft() && point.x <= GetRight() && point.y >= GetBottom() && point.y <= GetTop();
	}

	public bool Intersects(VD_Quad other) {
		return GetLeft() < other.GetRight() && other.GetLeft() < GetRight() && GetBottom() < other.GetTop() && other.GetBottom() < GetTop();
	}

	/// <summary>
	/// The overlapping part, or null when the two don't overlap.
	/// </summary>
	public VD_Quad Intersection(VD_Quad other) {
		if (!Intersects(other))
			return null;

		return FromBounds(Mathf.Max(GetLeft(), other.GetLeft()), Mathf.Min(GetRight(), other.GetRight()), Mathf.Max(GetBottom(), other.GetBottom()), Mathf.Min(GetTop(), other.GetTop()));
	}

	/// <summary>
	/// The smallest quad holding both.
	/// </summary>
	public VD_Quad Union(VD_Quad other) {
		return FromBounds(Mathf.Min(GetLeft(), other.GetLeft()), Mathf.Max(GetRight(), other.GetRight()), Mathf.Min(GetBottom(), other.GetBottom()), Mathf.Max(GetTop(), other.GetTop()));
	}

	private VD_Quad FromBounds(float left, float right, float bottom, float top) {
		return new VD_Quad(new Vector3((left + right) / 2, (bottom + top) / 2, center.z), right - left, top - bottom);
	}
}
