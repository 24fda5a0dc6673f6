using UnityEngine;

/// <summary>
/// The marked ground the tutorial asks to paint: its children are the nodes, in order. While shown they are drawn,
/// and a particle creator runs along them from the first to the last, again and again, for the pointer to follow.
/// </summary>
public class VD_TutorialParticles : MonoBehaviour {

	public float creatorSpeed = 150;

	private bool isShown;
	private Vector3 creator;
	private int nextNode;

	void Update () {
		if (!isShown) return;

		creator = Vector3.MoveTowards(creator, GetNode(nextNode), creatorSpeed * Time.deltaTime);
		if (creator != GetNode(nextNode)) return;

		// From the last node the creator starts again at the first.
		nextNode = (nextNode + 1) % GetNumberOfNodes();
		if (nextNode == 0) creator = GetNode(0);
	}

	public Vector3 GetCenterNodesPosition () {
		Vector3 sum = Vector3.zero;
		foreach (Transform node in transform) sum += node.position;
		return sum / GetNumberOfNodes();
	}

	public Vector3 GetCurrentCreator () {
		return creator;
	}

	public Vector3 GetNode (int index) {
		return transform.GetChild(index).position;
	}

	public int GetNumberOfNodes () {
		return transform.childCount;
	}

	public void Hide () {
		SetShown(false);
	}

	public void Show () {
		if (!isShown) {
			creator = GetNode(0);
			nextNode = 0;
		}
		SetShown(true);
	}

	/// <summary>
	/// True when the terrain under every node is painted in the colour of the tutorial (the parent).
	/// </summary>
	public bool IsPaintedOfRightColor () {
		TerrainColor color = transform.parent.GetComponent<VD_LogicTutorialColor>().tutorialColor;
		Object[] terrains = FindObjectsOfType(typeof(VD_Terrain));
		foreach (Transform node in transform) {
			bool painted = false;
			foreach (VD_Terrain terrain in terrains) painted |= terrain.GetQuad().Contains(node.position) && terrain.GetColorAt(node.position) == color;
			if (!painted) return false;
		}
		return true;
	}

	private void SetShown (bool shown) {
		isShown = shown;
		foreach (Transform node in transform) node.renderer.enabled = shown;
	}
}
