/*
 * Textured HUD element for a world number that switches between selected and unselected meshes and
 * rebuilds its click quad after each switch.
 */
using UnityEngine;

public class VD_HudWorldSelector : VD_HudElementTextured {

    public Mesh selectedMesh			= null;
    public Mesh nonSelectedMesh         = null;
	
	//The MeshFilter component of the worldSelector
	private MeshFilter meshFilter 		= null;

    public int world;

	public override void Initialize() {
		base.Initialize();
		
		meshFilter = GetComponent<MeshFilter>();
	}
	
	public void SetSelected(bool selected) {
		if(selected) 
			meshFilter.sharedMesh = selectedMesh;
		else 
			meshFilter.sharedMesh = nonSelectedMesh;
		
		// Measured again after the mesh swap, so the click area follows the mesh now shown.
		CalculateMeshDimensions();
		RecalculateHudQuad();
	}
}
