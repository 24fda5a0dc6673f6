using UnityEngine;

/// <summary>
/// Physics body of a game object: a box that falls under gravity, moves with its velocity and stops
/// against the level's terrain.
/// </summary>
public class VD_Physics : MonoBehaviour {

	public Vector2 maxVelocityDefault = new Vector2(300, 1200);
	public Vector2 size = new Vector2(48, 64);
	public float gravity = 2000;
	public Vector2 velocity;

	private bool isEnabled;
	private bool isGrounded;
	private bool ignoreObjectCollisions;
	private VD_Terrain currentTerrain;

	public void Disable () {
		isEnabled = false;
		Stop();
	}

	public void Enable () {
		isEnabled = true;
	}

	public bool IsEnabled () {
		return isEnabled;
	}

	public Vector3 GetPosition () {
		return transform.position;
	}

	public void SetGrounded (bool grounded) {
		isGrounded = grounded;
		if (grounded) velocity.y = 0;
	}

	public bool IsGrounded () {
		return isGrounded;
	}

	public VD_Terrain GetCurrentTerrain () {
		return currentTerrain;
	}

	public void SetIgnoreObjectCollisions (bool ignore) {
		ignoreObjectCollisions = ignore;
	}

	// Keeps the body's own depth: callers pass screen centres (a teleport) and the other form's place.
	public void SetPositionWithoutDetectingCollisions (Vector3 position) {
		transform.position = new Vector3(position.x, position.y, transform.position.z);
		Stop();
	}

	public void Stop () {
		velocity = Vector2.zero;
		isGrounded = false;
		currentTerrain = null;
	}

	public bool Overlaps (Vector3 center, Vector2 areaSize) {
		Vector3 p = transform.position;
		return Mathf.Abs(p.x - center.x) * 2 < size.x + areaSize.x && Mathf.Abs(p.y - center.y) * 2 < size.y + areaSize.y;
	}

	/// <summary>
	/// One step: gravity, the speed caps, then the move along x and along y, each pushed back out of
	/// the solid boxes it ran into. Landing on a box grounds the body on that terrain.
	/// </summary>
	public void UpdatePhysics (float deltaTime, VD_Terrain[] terrains, VD_Physics[] bodies) {
		velocity.y = Mathf.Max(velocity.y - gravity * deltaTime, -maxVelocityDefault.y);
		velocity.x = Mathf.Clamp(velocity.x, -maxVelocityDefault.x, maxVelocityDefault.x);

		transform.position += new Vector3(velocity.x * deltaTime, 0, 0);
		for (int i = 0; i < terrains.Length; i++) {
			if (terrains[i].IsSolid()) PushOutX(terrains[i].transform.position, terrains[i].size);
		}
		for (int i = 0; i < bodies.Length; i++) {
			if (CollidesWith(bodies[i])) PushOutX(bodies[i].GetPosition(), bodies[i].size);
		}

		transform.position += new Vector3(0, velocity.y * deltaTime, 0);
		isGrounded = false;
		currentTerrain = null;
		for (int i = 0; i < terrains.Length; i++) {
			if (terrains[i].IsSolid() && PushOutY(terrains[i].transform.position, terrains[i].size)) currentTerrain = terrains[i];
		}
		for (int i = 0; i < bodies.Length; i++) {
			if (CollidesWith(bodies[i])) PushOutY(bodies[i].GetPosition(), bodies[i].size);
		}
	}

	// Bodies collide with each other unless one of them ignores object collisions (god mode).
	private bool CollidesWith (VD_Physics other) {
		return other != this && other.isEnabled && !ignoreObjectCollisions && !other.ignoreObjectCollisions;
	}

	private void PushOutX (Vector3 center, Vector2 boxSize) {
		if (!Overlaps(center, boxSize)) return;
		Vector3 p = transform.position;
		p.x = center.x + (p.x < center.x ? -1 : 1) * (boxSize.x + size.x) / 2;
		transform.position = p;
		velocity.x = 0;
	}

	// True when the body landed on the box.
	private bool PushOutY (Vector3 center, Vector2 boxSize) {
		if (!Overlaps(center, boxSize)) return false;
		Vector3 p = transform.position;
		bool landed = p.y >= center.y;
		p.y = center.y + (landed ? 1 : -1) * (boxSize.y + size.y) / 2;
		transform.position = p;
		velocity.y = 0;
		isGrounded |= landed;
		return landed;
	}
}
