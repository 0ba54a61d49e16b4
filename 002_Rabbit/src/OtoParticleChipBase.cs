/*
 * Base class for one short-lived particle chip. A chip has a main sprite (a SpriteRenderer, or
 * else a UI widget), optional sub-sprites and a trail, whose alpha, scale and trail length follow
 * curves over normalized progress. InitChip starts or restarts a run: it does one-time setup
 * through Awake, randomizes scale and position, resets alpha and applies the first frame.
 * UpdateChip advances progress by deltaTime and re-evaluates the curves; this class has no Update
 * of its own that calls it, and subclasses add motion on top. EndChip hides the visuals and passes
 * the chip to the callback given to InitChip.
 */
using UnityEngine;
using System;

public class OtoParticleChipBase : OtoBehavior
{
	public SpriteRenderer mySprite;
	public UIWidget myUISprite;
	public SpriteRenderer[]	subSpriteList;
	public UISprite[] subUISpriteList;
	public TrailRenderer myTrail;
	
	public float trailTimeBase{ get; set; }
	
	/// <summary>
	/// Progress is in seconds since the run's wait time ended; it stays negative during the
	/// waitTime delay.
	/// </summary>
	public float progress = 0;
	public float waitTime = 0;
	public float maxProgress = 1;
	/// <summary>
	/// Cached reciprocal of maxProgress. For example, maxProgress 2 gives 0.5, so progress 1.5 maps
	/// to a rate of 0.75.
	/// </summary>
	public float invMaxProgress = 1;
	public AnimationCurve alphaCurve = AnimationCurve.Linear(0, 1, 1, 0);
	
	protected float nowRate;

	public AnimationCurve scaleRateCurve; 

	public bool updateScale = false;

	protected Vector3 basePosition;
	public Vector3 addPosition = Vector3.zero;
	
	protected Vector3 baseScale = Vector3.zero;
	protected Vector3[] subItemBaseScales;
	protected float[] nowSubScaleRateList;
	protected float nowScaleRate = 1;
	public float addScaleRate = 0;
	
	public bool getObjectInAwake = false;
	public bool putLog;
	bool isPlay;
	public bool isPlaying
	{
		get{ return isPlay;}
	}

	public bool resetPosition = true;

	
	/// <summary>
	/// Because InitChip calls Awake on every run, this flag keeps setup to the first call.
	/// Otherwise the stored base scales would be recaptured from the previous run's randomized
	/// scales.
	/// </summary>
	protected bool isFirst = true;

	Vector3 setScale;

	protected Action<OtoParticleChipBase> endAction;
	
	protected override void Awake()
	{
		if(isFirst == false) 
			return;
		isFirst = false;
		baseScale = transform.localScale;
		// One array holds both kinds of sub item: SpriteRenderers first, then UISprites offset by
		// subSpriteList.Length. Both lists must be non-null here.
		subItemBaseScales = new Vector3[subSpriteList.Length + subUISpriteList.Length];
		for(int i=0; i<subSpriteList.Length; i++)
		{
			subItemBaseScales[i] = subSpriteList[i].transform.localScale;
		}
		for(int i=0; i< subUISpriteList.Length; i++)
		{
			subItemBaseScales[i + subSpriteList.Length] = subUISpriteList[i].transform.localScale;
		}
		
		if( getObjectInAwake && mySprite == null )
		{
			mySprite = GetComponent<SpriteRenderer>();
			myTrail = GetComponent<TrailRenderer>();
			myUISprite = GetComponent<UIWidget>();
		}
		if( myTrail != null )
			trailTimeBase = myTrail.time;
		// A maxProgress of zero or less keeps the current invMaxProgress, which defaults to 1.
		if( maxProgress > 0 )
			invMaxProgress = 1.0f / maxProgress;
		// With resetPosition off, basePosition is captured once from the awake-time local position
		// and reused on every run.
		if( !resetPosition )
			basePosition = transform.localPosition;
		
		nowSubScaleRateList = new float[subSpriteList.Length+subUISpriteList.Length];
	}
	
	/// <summary>
	/// Non-positive values are ignored, and an unchanged value skips recomputing the reciprocal.
	/// </summary>
	public void ChangeMaxProgress( float value )
	{
		if( value >0 && maxProgress != value )
		{
			maxProgress = value;
			invMaxProgress = 1.0f / maxProgress;
		}
	}
		
	public virtual void InitChip(int effectLevel, Vector3 basePosition, Action<OtoParticleChipBase> endAction = null)
	{
		Awake();
		isPlay = true;
		// Starting at -waitTime - deltaTime cancels the deltaTime that UpdateChip adds below. With
		// waitTime 0.5, progress is -0.5 after init, and the rate stays 0 for half a second.
		progress = -waitTime - Time.deltaTime;
		this.endAction = endAction;
		SetActivate(true);
		ResetPosition(basePosition);
		ResetItems();
		UpdateChip();
	}
	
	
	protected virtual void ResetPosition(Vector3 basePosition)
	{
		// Each scale rate is uniform between 1 and 1+addScaleRate, for example 1 to 1.5 for 0.5.
		// Every sub item gets its own independent rate.
		if( addScaleRate != 0 )
		{
			nowScaleRate = UnityEngine.Random.Range(1, 1+addScaleRate);
			setScale = baseScale * nowScaleRate;
			for( int i=0; i<nowSubScaleRateList.Length; i++ )
			{
				nowSubScaleRateList[i] = UnityEngine.Random.Range(1, 1+addScaleRate);
			}
		}
		else
		{
			nowScaleRate = 1;
			setScale = baseScale;
			for( int i=0; i<nowSubScaleRateList.Length; i++ )
			{
				nowSubScaleRateList[i] = 1;
			}
		}
		transform.localScale = setScale;
		// When this is on, the new run's base is the passed position plus jitter; when off, the
		// stored base stays and only the transform gets jitter further down.
		if( resetPosition )
			this.basePosition = basePosition + GetRandomPosition();
		for(int i=0; i<subSpriteList.Length; i++)
		{
			subSpriteList[i].transform.localScale = subItemBaseScales[i] * nowSubScaleRateList[i];
			// Sub items are placed around this run's basePosition, which is updated above when
			// resetPosition is on.
			subSpriteList[i].transform.localPosition = this.basePosition + GetRandomPosition();
		}
		for(int i=0; i<subUISpriteList.Length; i++)
		{
			subUISpriteList[i].transform.localScale = subItemBaseScales[i+subSpriteList.Length] * nowSubScaleRateList[i+subSpriteList.Length];
			subUISpriteList[i].transform.localPosition = this.basePosition + GetRandomPosition();
		}
		if( resetPosition )
		{
			transform.localPosition = this.basePosition;
		}
		else
		{
			transform.localPosition = this.basePosition + GetRandomPosition();
		}
	}
	Vector3 retRandomPosition = Vector3.zero;
	/// <summary>
	/// Each axis is uniform within ±addPosition. A single field is reused for the result, but
	/// Vector3 is a struct, so every caller receives its own copy.
	/// </summary>
	protected Vector3 GetRandomPosition()
	{
		if( addPosition == Vector3.zero )
			return Vector3.zero;
		retRandomPosition.x = UnityEngine.Random.Range(-addPosition.x, addPosition.x);
		retRandomPosition.y = UnityEngine.Random.Range(-addPosition.y, addPosition.y);
		retRandomPosition.z = UnityEngine.Random.Range(-addPosition.z, addPosition.z);
		return retRandomPosition;
	}
	
	
	protected void ResetItems()
	{	
		if( myTrail != null )
		{
			myTrail.time = trailTimeBase;
		}
		
		// Alpha starts at the curve's value at rate 0, matching what UpdateChip applies until the
		// wait time is over.
		float alpha = alphaCurve.Evaluate(0);
		
		// The UI widget is used only when there is no SpriteRenderer; the same rule applies in
		// UpdateChip.
		if(mySprite != null)
		{
			Color color = mySprite.color;
			color.a = alpha;
			mySprite.color = color;
		}
		else if(myUISprite != null)
		{
			Color color = myUISprite.color;
			color.a = alpha;
			myUISprite.color = color;
		}
		
		for(int i=0; i<subSpriteList.Length; i++)
		{
			SpriteRenderer sub = subSpriteList[i];
			Color color = sub.color;
			color.a = alpha;
			sub.color = color;
		}
		
		for(int i=0; i<subUISpriteList.Length; i++)
		{
			UISprite sub = subUISpriteList[i];
			Color color = sub.color;
			color.a = alpha;
			sub.color = color;
		}
	}
	
	public virtual void UpdateChip()
	{
		progress += Time.deltaTime;
		
		// The rate is not clamped, so it passes 1 once progress exceeds maxProgress.
		if( progress >0 )
		{
			nowRate = progress * invMaxProgress;
		}
		else
		{
			nowRate = 0;
		}
		
		float scale = 0,fScale = 0;
		if( updateScale )
		{
			scale = scaleRateCurve.Evaluate(nowRate);
			fScale = scale * nowScaleRate;
			// A negative curve value is replaced by a tiny positive factor, so the transform scale
			// never goes negative.
			if(fScale < 0)  fScale = 0.00001f;        
			transform.localScale = baseScale * fScale;
		}
		
		if( myTrail != null )
		{
			// Trail length shrinks linearly with the rate. For example, a 0.4 s base at rate 0.75
			// gives 0.1 s.
			myTrail.time = (1.0f - nowRate) * trailTimeBase;
		}
		
		float alpha = alphaCurve.Evaluate(nowRate);
		
		if(mySprite != null)
		{
			Color color = mySprite.color;
			color.a = alpha;
			mySprite.color = color;
		}
		else if(myUISprite != null)
		{
			Color color = myUISprite.color;
			color.a = alpha;
			myUISprite.color = color;
		}
		
		for(int i=0; i<subSpriteList.Length; i++)
		{
			SpriteRenderer sub = subSpriteList[i];
			Color color = sub.color;
			color.a = alpha;
			sub.color = color;
		}
		
		for(int i=0; i<subUISpriteList.Length; i++)
		{
			UISprite sub = subUISpriteList[i];
			Color color = sub.color;
			color.a = alpha;
			sub.color = color;
		}
	}
	
	public override void SetActivate(bool isActive)
	{
		base.SetActivate(isActive);
		// activateType comes from OtoBehavior. SELF toggles the sub items' GameObjects, while
		// TARGET_COMPONENT only toggles their renderers. Any other type leaves the sub items
		// alone.
		switch( activateType )
		{
			case(ACTIVATE_TYPE.ACTIVATE_SELF):
				for(int i=0; i<subSpriteList.Length; i++)
				{
					SpriteRenderer sub = subSpriteList[i];
					sub.gameObject.SetActive(isActive);
				}
				for(int i=0; i<subUISpriteList.Length; i++)
				{
					UISprite sub = subUISpriteList[i];
					sub.gameObject.SetActive(isActive);
				}
				break;
			case(ACTIVATE_TYPE.ACTIVATE_TARGET_COMPONENT):
				for(int i=0; i<subSpriteList.Length; i++)
				{
					SpriteRenderer sub = subSpriteList[i];
					sub.enabled = isActive;
				}
				for(int i=0; i<subUISpriteList.Length; i++)
				{
					UISprite sub = subUISpriteList[i];
					sub.enabled = isActive;
				}
				break;
		}
		
	}
	
	/// <summary>
	/// Only mySprite and the sub items are recolored; myUISprite keeps its color. The next
	/// UpdateChip overwrites alpha from alphaCurve.
	/// </summary>
	public virtual void SetColor(Color color)
	{
		if(mySprite != null)
		{
			mySprite.color = color;
		}
		
		for(int i=0; i<subSpriteList.Length; i++)
		{
			SpriteRenderer sub = subSpriteList[i];
			sub.color = color;
		}
		
		for(int i=0; i<subUISpriteList.Length; i++)
		{
			UISprite sub = subUISpriteList[i];
			sub.color = color;
		}
	}
	
	/// <summary>
	/// isPlay is cleared and the visuals are hidden before the callback runs, so the callback sees
	/// a chip that has already stopped.
	/// </summary>
	public virtual void EndChip()
	{
		isPlay = false;
		SetActivate(false);
		if(endAction != null)
			endAction(this);
	}

}
