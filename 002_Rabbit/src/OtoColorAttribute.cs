/*
 * Maps an attribute value to one of four configurable colors and applies it, keeping the current
 * alpha either way: it fades when the object is active in the hierarchy and sets the color at once
 * otherwise.
 */
using UnityEngine;

public class OtoColorAttribute : OtoColorTo
{
    public Color colorNormal	= Color.white;
    public Color colorRed	= Color.red;
    public Color colorBlue	= Color.blue;
    public Color colorGreen	= Color.green;

    public void ChangeAttributeColor( OtoAttribute.ATTRIB attribute ){
	Color c = colorNormal;
	switch( attribute ){
	    case OtoAttribute.ATTRIB.BLUE:
		c = colorBlue;
		break;
	    case OtoAttribute.ATTRIB.GREEN:
		c = colorGreen;
		break;
	    case OtoAttribute.ATTRIB.RED:
		c = colorRed;
		break;
	}

	if( gameObject.activeInHierarchy == true ){
	    c.a = GetColor().a;
	    SetColor( c );
	}
	else {
	    SetColorNow( c );
	}
    }

    public virtual void ModeChange( bool isChangeMode, OtoAttribute.ATTRIB attribute ){}
}
