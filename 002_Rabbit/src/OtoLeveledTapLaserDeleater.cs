/*
 * Tap laser effect that recolours its sprites after an attribute change, one sprite per frame,
 * keeping each sprite's own alpha.
 */
using UnityEngine;

public class OtoLeveledTapLaserDeleater : OtoLeveledParticleDeleater {

	public	SpriteRenderer[]	spRenderers;

	public	string				triggerName = "Beat";
	public	string				integerName = "BeatLevel";
	public	int					baseDepth = -10;

	private bool				changeAttribute;
	private OtoAttribute.ATTRIB	nowAttribute;
	private Color				nowColor;
	private int					nowChangeColorIndex;

	public override void SetAttribute (OtoAttribute.ATTRIB attribute)
	{
		// Repeating the current attribute does nothing; a new one restarts the recolour at sprite
		// 0.
		if (nowAttribute == attribute) {
			return;
		}
		changeAttribute = true;
		nowAttribute = attribute;

		nowChangeColorIndex = 0;

		nowColor = GetAttributeColor (attribute);
	}

	public override void SetColor (Color color)
	{
		foreach (SpriteRenderer spr in spRenderers) {
			color.a = spr.color.a;
			spr.color = color;
			// Higher levels sort in front: level 2 with baseDepth -10 gives order -8.
			spr.sortingOrder = baseDepth + animatorIndex;
		}
	}
	protected override void Update(){
		base.Update ();

		if (changeAttribute) {
			// With three sprites the recolour covers indexes 0 to 2 over three frames and stops on
			// the fourth.
			if (spRenderers.Length > nowChangeColorIndex) {
				nowColor.a = spRenderers [nowChangeColorIndex].color.a;
				spRenderers [nowChangeColorIndex].color = nowColor;
			} else {
				changeAttribute = false;
			}
			nowChangeColorIndex++;
		}
	}
}
