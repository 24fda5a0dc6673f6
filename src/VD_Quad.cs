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
}
