/*
 * Moves a transform's uniform scale factor, relative to baseScale, toward ScaleTo at scaleSpeed
 * units per second. The current factor is read back from the x axis of the transform. SetScaleTo
 * re-syncs that factor, then Update steps it linearly and clamps at the target.
 */
using UnityEngine;



public class OtoScaleTo : OtoBehavior 
{
	public Transform myTransform;
	
	public float ScaleTo;
	
	float nowScale;
	public Vector3 baseScale;
	public float scaleSpeed = 1;
	public bool setScaleOnAwake = true;
	
	protected override void Awake()
	{
		base.Awake();
		if( setScaleOnAwake )
		{
			baseScale = myTransform.localScale;
		}
		nowScale = GetScale();
	}
	
	public void SetScaleTo(float scale)
	{
		ScaleTo = scale;
		nowScale = GetScale();
	}
	void Update()
	{
		// For example, going from 1 to 1.5 at speed 2 takes 0.25 s.
		if( nowScale < ScaleTo )
		{
			nowScale += Time.deltaTime * scaleSpeed;
			if( nowScale >= ScaleTo )
			{
				nowScale = ScaleTo;
			}
			SetScale(nowScale);
		}
		else if( nowScale > ScaleTo )
		{
			nowScale -= Time.deltaTime * scaleSpeed;
			if( nowScale <= ScaleTo )
			{
				nowScale = ScaleTo;
			}
			SetScale(nowScale);
		}
	}

	private float GetScale()
	{
		if( myTransform != null )
		{
			// A zero base x would divide by zero, so the factor is reported as 0 instead.
			if( baseScale.x == 0 )
				return 0;
			return myTransform.localScale.x / baseScale.x;
		}
		else
		{
			return 0;
		}
	}
	private void SetScale(float scale)
	{
		if( myTransform != null )
		{
			Vector3 setScale = baseScale * scale;
			myTransform.localScale = setScale;
		}
	}
}
