/*
 * Line effect that passes the attribute to the base manual particle, then tints every line sprite
 * with the attribute colour, alpha included.
 */
using UnityEngine;

public class OtoLineEffectDeleater : OtoLeveledParticleDeleater {
	public	SpriteRenderer[]	lineItems;

	public override void SetAttribute (OtoAttribute.ATTRIB attribute)
	{
		base.SetAttribute (attribute);

		Color baseColor = GetAttributeColor(attribute);
		SetColor( baseColor );
	}

	public override void SetColor (Color color)
	{
		foreach( SpriteRenderer spr in lineItems ){
			spr.color = color;
		}
	}
}
