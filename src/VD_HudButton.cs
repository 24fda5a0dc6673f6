using UnityEngine;

/// <summary>
/// Base for HUD buttons: normal, touched and selected meshes and the pressed sound.
/// </summary>
public class VD_HudButton : VD_HudElementTextured {

	protected VD_AudioManager audioManager;
	protected bool isSelected;
	protected bool isTouched;
	protected Vector2 meshDimensions;
	protected MeshFilter meshFilter;
	protected Mesh normalMesh;
	protected Mesh selectedMesh;
	protected string soundOnPressed;
	protected Mesh touchedMesh;

	public virtual void OnTryToMoveFocus () {
		throw new System.NotImplementedException();
	}

	protected void PlaySound () {
		throw new System.NotImplementedException();
	}

	protected virtual void SetInitialMeshAndDimensions () {
		throw new System.NotImplementedException();
	}

	public virtual void SetSelected (bool selected) {
		throw new System.NotImplementedException();
	}

	public virtual void SetTouched (bool touched) {
		throw new System.NotImplementedException();
	}
}
