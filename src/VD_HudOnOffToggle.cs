/*
 * A button with two states, on and off, each with its own touched, selected and normal meshes,
 * plus one disabled mesh. Reset reads the starting state from the virtual ResetIsOn and
 * ResetIsDisabled, which by default are on and enabled, so subclasses can bind the toggle to a
 * stored setting. A press flips the state and calls the virtual SetOn or SetOff. The three base
 * mesh slots are swapped as a set, and UpdateMeshes then picks one of them.
 */
using UnityEngine;

public class VD_HudOnOffToggle : VD_HudButtonWithText
{
	public UnityEngine.Mesh touchedMeshOn;
	public UnityEngine.Mesh normalMeshOn;
	public UnityEngine.Mesh selectedMeshOn;
	public UnityEngine.Mesh touchedMeshOff;
	public UnityEngine.Mesh normalMeshOff;
	public UnityEngine.Mesh selectedMeshOff;
	public UnityEngine.Mesh disabledMesh;
	private bool isOn;
	private bool isDisabled;
	public UnityEngine.Color textColorDisabled = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f);

	public override void Reset()
	{
		base.Reset();
		this.isOn = this.ResetIsOn();
		this.isDisabled = this.ResetIsDisabled();
		if (this.IsDisabled())
		{
			this.SetDisabledMeshes();
		}
		else
		{
			if (this.IsOn())
			{
				this.SetOnMeshes();
			}
			else
			{
				this.SetOffMeshes();
			}
		}
	}

	public bool IsDisabled()
	{
		return this.isDisabled;
	}

	/// <summary>
	/// Points all three mesh slots at disabledMesh and greys the text. SetTouched and SetSelected
	/// ignore input while disabled, so the grey stays until EnableToggle.
	/// </summary>
	public void DisableToggle()
	{
		this.isDisabled = true;
		this.SetDisabledMeshes();
		this.textMesh.renderer.material.color = this.textColorDisabled;
	}

	public void EnableToggle()
	{
		this.isDisabled = false;
		this.textMesh.renderer.material.color = this.textColor;
		if (this.IsOn())
		{
			this.SetOnMeshes();
		}
		else
		{
			this.SetOffMeshes();
		}
	}

	/// <summary>
	/// The priority is touched, then selected, then normal. Sizes are recalculated only when a mesh
	/// is assigned, so an empty slot leaves the old HUD quad in place.
	/// </summary>
	private void UpdateMeshes()
	{
		if (this.isTouched)
		{
			this.meshFilter.sharedMesh = this.touchedMesh;
		}
		else
		{
			if (this.isSelected)
			{
				this.meshFilter.sharedMesh = this.selectedMesh;
			}
			else
			{
				this.meshFilter.sharedMesh = this.normalMesh;
			}
		}
		if (this.meshFilter.sharedMesh != null)
		{
			this.meshDimensions = this.CalculateMeshDimensions();
			this.RecalculateHudQuad();
		}
	}

	public bool IsOn()
	{
		return this.isOn;
	}

	protected virtual bool ResetIsDisabled()
	{
		return false;
	}

	protected virtual bool ResetIsOn()
	{
		return true;
	}

	protected virtual void SetOn()
	{
		this.SetOnMeshes();
	}

	protected virtual void SetOff()
	{
		this.SetOffMeshes();
	}

	/// <summary>
	/// Flips on press-down, not on release. While disabled, the whole method is skipped, including
	/// the touch update.
	/// </summary>
	public override void ApplyHudElementEffects()
	{
		if (!this.isDisabled)
		{
			if (this.isElementPressDown())
			{
				this.PlaySound();
				// The state flips before SetOn or SetOff, so overrides that call IsOn already see
				// the new value.
				this.isOn = !this.IsOn();
				if (this.IsOn())
				{
					this.SetOn();
				}
				else
				{
					this.SetOff();
				}
			}
			this.SetTouched(this.isElementActivated());
		}
	}

	private void SetOffMeshes()
	{
		this.touchedMesh = this.touchedMeshOff;
		this.selectedMesh = this.selectedMeshOff;
		this.normalMesh = this.normalMeshOff;
		this.UpdateMeshes();
	}

	private void SetOnMeshes()
	{
		this.touchedMesh = this.touchedMeshOn;
		this.selectedMesh = this.selectedMeshOn;
		this.normalMesh = this.normalMeshOn;
		this.UpdateMeshes();
	}

	private void SetDisabledMeshes()
	{
		this.touchedMesh = this.disabledMesh;
		this.selectedMesh = this.disabledMesh;
		this.normalMesh = this.disabledMesh;
		this.UpdateMeshes();
	}

	public override void SetTouched(bool touched)
	{
		if (!this.IsDisabled())
		{
			base.SetTouched(touched);
			// Resets the text to textColor after the base call, so the label keeps one colour
			// whether or not it is touched.
			this.textMesh.renderer.material.color = this.textColor;
		}
	}

	public override void SetSelected(bool selected)
	{
		if (!this.IsDisabled())
		{
			base.SetSelected(selected);
			this.textMesh.renderer.material.color = this.textColor;
		}
	}
}
