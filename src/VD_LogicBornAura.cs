using UnityEngine;

/// <summary>
/// Logic of the aura around the hero (its "BornAura" child) that shows the paint colour: it trails
/// the hero and fades to the colour it was given.
/// </summary>
public class VD_LogicBornAura : VD_Logic {

	public float followSpeed = 10;
	public float colorSpeed = 4;

	private TerrainColor targetColor;
	private Color currentColor;
	private VD_GraphicsSpriteWithMultipleAtlas graphic;
	private VD_LogicBorn born;

	public override void Initialize () {
		base.Initialize();
		graphic = GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
		born = transform.parent.GetComponent<VD_LogicBorn>();
	}

	// The aura starts in the brush's colour.
	public override void Reset () {
		base.Reset();
		SetColor((FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager).GetSelectedBrushTerrainColor());
		ForceToTargetColor();
	}

	public void SetColor (TerrainColor color) {
		targetColor = color;
	}

	public void ForceToTargetColor () {
		currentColor = gameWorldManager.GetBornAuraColor(targetColor);
		graphic.SetColor(currentColor);
	}

	protected override LogicState UpdateState () {
		Vector3 target = born.GetBornPhysics().GetPosition();
		transform.position = Vector3.Lerp(transform.position, new Vector3(target.x, target.y, transform.position.z), followSpeed * Time.deltaTime);
		currentColor = Color.Lerp(currentColor, gameWorldManager.GetBornAuraColor(targetColor), colorSpeed * Time.deltaTime);
		graphic.SetColor(currentColor);
		return currentState;
	}
}
