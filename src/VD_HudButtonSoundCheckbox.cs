/*
 * A sound toggle that keeps two sets of meshes, one for muted and one for unmuted sound. It copies
 * the matching set into the base's touched, normal and selected mesh fields, then redraws the
 * current one. The set is chosen from the audio manager when the button is added to the HUD and
 * again after each release flips the sound setting.
 */
using UnityEngine;

public class VD_HudButtonSoundCheckbox : VD_HudButton
{
	public Mesh touchedMeshMUTE;
	public Mesh normalMeshMUTE;
	public Mesh selectedMeshMUTE;
	
	public Mesh touchedMeshUNMUTE;
	public Mesh normalMeshUNMUTE;
	public Mesh selectedMeshUNMUTE;
	
	/***************************************************************************/
	public VD_HudButtonSoundCheckbox()
	{
		
	}

	/***************************************************************************/
	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		
		// Sound is checked
		if (audioManager.IsSoundDisabled())
		{
			SetMuteMeshes();
		}
		else
		{
			SetUnMuteMeshes();
		}
	}
	
	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		if (isElementPressUpAndFingerReleased())
		{				
			// Flips the setting, then reads it back from the audio manager to choose the meshes,
			// so the display follows what the manager reports.
			audioManager.SetSoundDisabled(!audioManager.IsSoundDisabled());
			
			// Sound is checked
			if (audioManager.IsSoundDisabled())
			{
				SetMuteMeshes();
			}
			else
			{
				SetUnMuteMeshes();
			}
		}
	}
	
	/***************************************************************************/
	private void SetUnMuteMeshes()
	{
		touchedMesh = touchedMeshUNMUTE;
		normalMesh = normalMeshUNMUTE;
		selectedMesh = selectedMeshUNMUTE;
		
		UpdateMesh();
	}
	
	/***************************************************************************/
	private void SetMuteMeshes()
	{		
		touchedMesh = touchedMeshMUTE;
		normalMesh = normalMeshMUTE;
		selectedMesh = selectedMeshMUTE;
		
		UpdateMesh();
	}
	
	/***************************************************************************/
	private void UpdateMesh()
	{
		// Priority is touched, then selected, then normal. For example, a button that is both
		// touched and selected shows the touched mesh.
		if (isTouched)
		{
			meshFilter.sharedMesh = touchedMesh;
		}
		else if (isSelected)
		{
			meshFilter.sharedMesh = selectedMesh;
		}
		else
		{
			meshFilter.sharedMesh = normalMesh;
		}
	}
}
