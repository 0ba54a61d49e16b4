/*
 * Adds a power-up mode to the attribute color. ModeChange swaps the red, blue and green colors
 * between a power set and the colors captured in Awake, then reapplies the current attribute. It
 * also scales the rotation speed of an optional RotateItemAxis.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OtoColorSpeakerAttribute : OtoColorAttribute
{
    public RotateItemAxis rotateItem;

    private float	baseRotateSpeed	= 0f;

    public bool		setColorBase	= false;

    public float powAngleSpeedRate	= 2f;
    public Color powColorRed	    = Color.red;
    public Color powColorBlue	    = Color.blue;
    public Color powColorGreen	    = Color.green;

    private Color baseColorRed	    = Color.red;
    private Color baseColorBlue	    = Color.blue;
    private Color baseColorGreen    = Color.green;

    public float setColorRate    = 1f;

    /// <summary>
    /// Awake must run before ModeChange; otherwise ResetPowerUp restores the plain red, blue and
    /// green initializers instead of the inspector colors.
    /// </summary>
    protected override	void Awake(){
	base.Awake();
	baseColorRed	= colorRed;
	baseColorBlue	= colorBlue;
	baseColorGreen	= colorGreen;

	if( rotateItem == null ){
	    rotateItem	= GetComponent<RotateItemAxis>();
	}
	if( rotateItem != null ){
	    baseRotateSpeed	= rotateItem.add_angle;
	}
    }

    public override void ModeChange( bool isChangeMode, OtoAttribute.ATTRIB attribute ){
	if( isChangeMode == true ){
	    SetPowerUp( attribute );
	}
	else {
	    ResetPowerUp( attribute );
	}
    }

    public void SetPowerUp( OtoAttribute.ATTRIB attribute ){
	colorRed	= powColorRed;
	colorBlue	= powColorBlue;
	colorGreen	= powColorGreen;
	ChangeAttributeColor( attribute );

	if( rotateItem != null ){
	    // The speed is always scaled from the value captured in Awake, so repeated power-ups do
	    // not compound: a base add_angle of 3 with the default rate of 2 gives 6.
	    rotateItem.add_angle	= baseRotateSpeed * powAngleSpeedRate;
	}
    }

    public void ResetPowerUp( OtoAttribute.ATTRIB attribute ){
	colorRed    = baseColorRed;
	colorBlue   = baseColorBlue;
	colorGreen  = baseColorGreen;
	ChangeAttributeColor( attribute );

	if( rotateItem != null ){
	    rotateItem.add_angle	= baseRotateSpeed;
	}
    }
}
