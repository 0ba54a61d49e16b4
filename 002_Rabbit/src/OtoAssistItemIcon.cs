/*
 * Drives the alpha of an assist item sprite from its remaining display count. While the count is
 * high it fades in. As the count drops below three thresholds it pulses between progressively
 * lower alpha bands. At zero it fades down to about hideAlpha. When isForceAlpha is set, an
 * externally supplied forceAlpha replaces all of this. AddAlpha applies clamped per-frame steps
 * and ChangeAlpha sets alpha outright; both do nothing without mainSprite.
 */
using UnityEngine;

// Auto Icon
public class OtoAssistItemIcon : OtoSkillIcon 
{
	public SpriteRenderer mainSprite;

	[Header("force Alpha For Animation")]
	public bool isForceAlpha = false;
	public float apearAlphaSpeed = 1;
	public float hideAlphaSpeed = 1;
	public float hideAlpha = 0.25f;
	
	public float flashAlphaSpeed = 3;
	
	[Header("Flash3")]
	public float endFlashTime3 = 8;
	public float flashAlphaUpper3 = 1;
	public float flashAlphaBottom3 = 0.8f;

	[Header("Flash2")]
	public float endFlashTime2 = 6;
	public float flashAlphaUpper2 = 0.8f;
	public float flashAlphaBottom2 = 0.6f;

	[Header("Flash1")]
	public float endFlashTime1 = 3;
	public float flashAlphaUpper1 = 0.6f;
	public float flashAlphaBottom1 = 0.4f;





	// Animation alpha
	public float forceAlpha = 1;


	/// <summary>
	/// Direction of the flash pulse. It persists across frames and band changes, so a pulse can
	/// switch bands mid-swing.
	/// </summary>
	bool isUpper = true;

	public override void Init ()
	{
		if(isInitEnd)
			return;		
		ChangeAlpha(hideAlpha);

		isInitEnd = true;
	}

	protected override void ActivateIcon(EffectData effect)
	{
		// auto active
	}

	protected override void EndActivate()
	{
		// auto active
	}
	
	protected override void UpdateDisplayCount(bool isChanged)
	{
		if( isForceAlpha )
		{
			ChangeAlpha(forceAlpha);
			return;
		}
		
		
		if(dispCount <= 0)
		{
			if(mainSprite != null)
			{
				Color color = mainSprite.color;
				// The fade stops once alpha drops below hideAlpha, so it can undershoot by one
				// step. For example, with hideAlpha 0.25, alpha 0.26 minus a 0.02 step gives 0.24
				// and then stops.
				if( color.a >= hideAlpha )
				{
					AddAlpha(-Time.deltaTime * hideAlphaSpeed);
				}
			}
		}
		else if( dispCount <= endFlashTime3 )
		{	
			float alphaUpper = flashAlphaUpper3;
			float alphaBottom = flashAlphaBottom3;
			// The narrowest band is tested first. With thresholds 8/6/3 and dispCount 5, band 1
			// fails (5 > 3) and band 2 matches (5 ≤ 6), so alpha pulses between 0.6 and 0.8.
			if( dispCount <= endFlashTime1 )
			{
				alphaUpper = flashAlphaUpper1;
				alphaBottom = flashAlphaBottom1;
			}
			else if( dispCount <= endFlashTime2 )
			{
				alphaUpper = flashAlphaUpper2;
				alphaBottom = flashAlphaBottom2;
			}

			if(mainSprite != null)
			{
				if(isUpper)
				{
					AddAlpha(Time.deltaTime * flashAlphaSpeed);
					Color color = mainSprite.color;
					if(color.a >= alphaUpper)
					{
						isUpper = false;
					}
				}
				else 
				{
					AddAlpha(Time.deltaTime * -flashAlphaSpeed);
					if(mainSprite.color.a <= alphaBottom)
					{
						isUpper = true;
					}
				}
			}			
		}
		else
		{
			AddAlpha(Time.deltaTime * apearAlphaSpeed);
		}
	}
	
	void AddAlpha(float addAlpha)
	{
		if(mainSprite == null)
			return;
		
		Color color = mainSprite.color;
		// Returning early at the bounds avoids rewriting the color every frame once alpha is
		// saturated; the later clamps handle steps that overshoot.
		if(color.a >= 1 && addAlpha > 0)
			return;
		if(color.a <= 0 && addAlpha < 0)
			return;
		
		color.a += addAlpha;
		if(color.a > 1)
		{
			color.a = 1;
		}
		if(color.a < 0)
		{
			color.a = 0;
		}
		mainSprite.color = color;
	}

	public void ChangeAlpha(float alpha)
	{
		if(mainSprite == null)
			return;
		
		if(mainSprite.color.a == alpha)
			return;
		
		Color color = mainSprite.color;
		color.a = alpha;
		mainSprite.color = color;
	}
}
