/*
 * Draws red, green and blue attribute shares as three radial fill sprites laid end to end around
 * one circle, each with a percent label. An Init overload gets lengths from the stage group's
 * marker rates or by summing each attribute event's span, and SetRGBRate turns them into fractions
 * of their total and starts the animation. Update then runs every frame while isActive is set,
 * growing the fills from zero or, in reverse mode, first draining the fills already shown.
 */
using UnityEngine;

public class AttributeRateDataView : BaseDataView
{
	public UISprite		filledSpriteRed;
	public UISprite		filledSpriteBlue;
	public UISprite		filledSpriteGreen;
	public UILabel		labelRedRate;
	public UILabel		labelBlueRate;
	public UILabel		labelGreenRate;

	private float		redRateTo;
	private float		blueRateTo;
	private float		greenRateTo;
	private bool		isActive;
	private float		nowRate;
	private float		redRate;
	private float		blueRate;
	private float		greenRate;
	private bool		isReverseAnim;

	public string		labelFormat		= "{0}%";
	public float		moveSpeed		= 1.5f;
	public float		reverceSpeed	= 1.5f;

	private float		angleBase		= 360f;
	private float		samRateTo		= 1.0f;

	//
	// Public Methods
	//
	public void Init( MstStageGroupData mstStageGroupData, bool isReverseAnim = false, GameObject caller = null )
	{
		InitCaller( caller );
		this.isReverseAnim = isReverseAnim;

		// A null stage group leaves the fills untouched and starts no animation.
		if( mstStageGroupData == null )
		{
			return;
		}
		AppDataDump.DumpData( mstStageGroupData.appData, null, AppDebug.LogType.Devlop );
		SetRGBRate( mstStageGroupData.redMarkerRate, mstStageGroupData.blueMarkerRate, mstStageGroupData.greenMarkerRate );
	}

	public void Reset( bool isActive = false )
	{
		UtilComponent.SetFillAmount( filledSpriteRed, 0f );
		UtilComponent.SetFillAmount( filledSpriteBlue, 0f );
		UtilComponent.SetFillAmount( filledSpriteGreen, 0f );
		SetRateLabel( labelRedRate, 0f );
		SetRateLabel( labelBlueRate, 0f );
		SetRateLabel( labelGreenRate, 0f );
		// This clears the field, so a running animation stops.
		this.isActive = false;
	}

	public void Init( OtoEventData.EventSequence ExpandedTimingScore, bool isReverseAnim = false, GameObject caller = null )
	{
		InitCaller( caller );
		this.isReverseAnim = isReverseAnim;

		int redLength = 0;
		int blueLength = 0;
		int greenLength = 0;
		foreach( OtoEventData.Event e in ExpandedTimingScore.events )
		{
			// Span length is to minus from; events of other types add nothing.
			int length = e.spans.to - e.spans.from;
			switch( e.type )
			{
			case OtoEventData.EVENT_TYPE.ATTRIBUTE_RED:
				redLength += length;
				break;
			case OtoEventData.EVENT_TYPE.ATTRIBUTE_BLUE:
				blueLength += length;
				break;
			case OtoEventData.EVENT_TYPE.ATTRIBUTE_GREEN:
				greenLength += length;
				break;
			}
		}

		SetRGBRate( redLength, blueLength, greenLength );
	}

	public void SetRGBRate( int redLength, int blueLength, int greenLength )
	{
		float sum = ( float )( redLength + blueLength + greenLength );

		// A zero total sets every target and samRateTo to zero, so the forward pass ends on its
		// second frame with all fills empty.
		if( 0 < sum )
		{
			samRateTo = 1.0f;
			redRateTo = ( float )redLength / sum;
			blueRateTo = ( float )blueLength / sum;
			greenRateTo = ( float )greenLength / sum;
		}
		else
		{
			samRateTo = 0f;
			redRateTo = 0f;
			blueRateTo = 0f;
			greenRateTo = 0f;
		}

		StartFilledAnimate();
	}

	private void StartFilledAnimate()
	{
		nowRate = 0;

		// In reverse mode the current fills are kept so they drain from what is on screen.
		if( !isReverseAnim )
		{
			redRate = 0;
			blueRate = 0;
			greenRate = 0;
		}

		isActive = true;
	}

	public void Update()
	{
		if( isActive )
		{
			if( isReverseAnim )
			{
				UpdateAttributeSpritesReverce();
			}
			else
			{
				UpdateAttributeSprites();
			}
		}
	}

	private void UpdateAttributeSprites()
	{
		// nowRate sweeps the whole circle, filling red, then green, then blue; with targets 0.5,
		// 0.3 and 0.2, a nowRate of 0.6 gives red 0.5 and green 0.1.
		if( nowRate <= redRateTo )
		{
			redRate = nowRate;
		}
		else if( nowRate <= ( redRateTo + greenRateTo ) )
		{
			redRate = redRateTo;
			greenRate = nowRate - redRate;
		}
		else if( nowRate <= samRateTo )
		{
			greenRate = greenRateTo;
			blueRate = nowRate - ( redRateTo + greenRateTo );
		}
		else
		{
			// Past samRateTo the fills snap to their exact targets and the animation stops.
			isActive = false;
			redRate = redRateTo;
			blueRate = blueRateTo;
			greenRate = greenRateTo;
		}

		SetSpriteItemsRate();

		nowRate += Time.deltaTime * moveSpeed;
	}

	private void UpdateAttributeSpritesReverce()
	{
		// Drains blue, then green, then red at reverceSpeed per second; once all are zero
		// isReverseAnim clears while isActive stays set, so the following frames run the forward
		// fill from zero toward the new targets.
		if( 0 < blueRate )
		{
			blueRate -= Time.deltaTime * reverceSpeed;
			if( blueRate <= 0 )
			{
				blueRate = 0;
			}
		}
		else if( 0 < greenRate )
		{
			greenRate -= Time.deltaTime * reverceSpeed;
			if( greenRate <= 0 )
			{
				greenRate = 0;
			}
		}
		else if( 0 < redRate )
		{
			redRate -= Time.deltaTime * reverceSpeed;
			if( redRate <= 0 )
			{
				redRate = 0;
			}
		}
		else
		{
			isReverseAnim = false;
		}

		SetSpriteItemsRate();
	}

	private void SetSpriteItemsRate()
	{
		UtilComponent.SetFillAmount( filledSpriteRed, redRate );
		UtilComponent.SetFillAmount( filledSpriteBlue, blueRate );
		UtilComponent.SetFillAmount( filledSpriteGreen, greenRate );

		// 色バーの角度をセットする
		float redAngle	= 0f;
		// Each segment is rotated to start where the previous one ends: with red 0.5 and green
		// 0.3, green starts at 180 degrees and blue at 288.
		float greenAngle	= redRate * angleBase;
		float blueAngle		= ( redRate + greenRate ) * angleBase;

		SetFilledSpriteRate( filledSpriteRed, redRate, redAngle );
		SetFilledSpriteRate( filledSpriteBlue, blueRate, blueAngle );
		SetFilledSpriteRate( filledSpriteGreen, greenRate, greenAngle );

		SetRateLabel( labelRedRate, redRate );
		SetRateLabel( labelBlueRate, blueRate );
		SetRateLabel( labelGreenRate, greenRate );
	}

	private void SetFilledSpriteRate( UISprite sprite, float rate, float angle )
	{
		if( sprite )
		{
			UtilComponent.SetFillAmount( sprite, rate );
			sprite.transform.localEulerAngles = new Vector3( 0f, 0f, -angle );
		}
	}

	private void SetRateLabel( UILabel label, float rate )
	{
		// Rounds to a whole percent, so 0.333 shows as 33%.
		int rateInt = Mathf.RoundToInt( rate * 100f );
		UtilComponent.SetLabel( label, string.Format( labelFormat, rateInt ) );
	}
}
