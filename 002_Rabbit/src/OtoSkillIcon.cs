/*
 * Shows a skill's remaining count or time as digit sprites with a circular gauge, and runs the
 * icon's end sequence. StartSkillIcon initializes once through Init, sets up the count or time
 * roots in ActivateIcon, and seeds the counters through UpdateNumber, which callers then feed as
 * time passes. LateUpdate redraws digits when the rounded count changes and updates the gauge.
 * Once the count runs out, it ends the icon through the animator's end state or directly, then
 * calls endAction or deactivates the object. Reserve mode tints sprites and widgets with
 * unactiveColor.
 */
using System;
using UnityEngine;

public class OtoSkillIcon : OtoBehavior
{	
	public Sprite[] digitSprites;
	
	//	UIAtlasに含まれないので、プレハブ配置Spriteになります。
	public SpriteRenderer numberSprite;
	public SpriteRenderer numberSprite_10;
	public OtoAnimatedAlpha alphaNumber_10;
	
	public OtoAnimatedAlphaPlural mainAnimatedAlpha;
	
	public Sprite minusSprite;
	
	public Color activeColor	= Color.white;
	public Color unactiveColor	= Color.gray;
	
	public SpriteRenderer[] reserveColorSprites;
	public UIWidget[] reserveColorWidgets;

	protected bool isInitEnd;
	protected Vector2	posBase;
	
	public Vector2	posOver10 = new Vector2(4.7F, 0.3F);
	
	public GameObject countTypeSpriteRoot;
	public GameObject timeTypeSpriteRoot;
	
	public GameObject numberSpriteRoot;
	

	private bool isActiveSkill;
	public Animator activateAnimator;
	
	public string boolKeyActivate 		= "isActive";
	
	public string animatorDeleatState 	= "UnActive";

	public bool isReserve
	{
		get;
		private set;
	}
	
	//前回のUpdateの秒数
	public int preTime
	{
		get;
		private set;
	}
	
	public virtual void Init()
	{
		if(isInitEnd) {
			return;
		}
		
		
		// Returning before isInitEnd is set means a later call retries initialization.
		if(numberSprite == null) {
			base.enabled = false;
			return;
		}
		
		
		if(mainAnimatedAlpha == null) {
			mainAnimatedAlpha = base.GetComponent<OtoAnimatedAlphaPlural>();
		}
		

		// posBase is taken here, so Init must run before the position reset in StartSkillIcon.
		posBase = numberSprite.transform.localPosition;
		
		ResetAllShader();
		
		isInitEnd = true;
	}
	
	
	
	protected float nowCount;
	public int dispCount;
	
	private bool 	isCountSkill;
	
	
	private Action<OtoSkillIcon> endAction;
	
	
	public void StartSkillIcon(EffectData effect, Action<OtoSkillIcon> endAction = null)
	{
		isActiveSkill = true;
		this.endAction = endAction;
		
		
		Init();
		
		if(numberSprite != null) {
			numberSprite.transform.localPosition = posBase;
		}
		
		gameObject.SetActive(true);
		
		

		if(activateAnimator != null) {
			activateAnimator.SetBool(boolKeyActivate, true);
		}

		// Only the EXEC_COUNT branch of ActivateIcon sets isExecCount, so it is cleared first.
		isExecCount = false;
		ActivateIcon(effect);
		
		// int.MinValue never equals the time 0 passed below, so that UpdateNumber call resets the
		// counters.
		preTime 		= int.MinValue;
		
		isCountSkill = effect.finishType == MstSkillData.FINISH_TYPE.EXEC_COUNT;
		
		
		isReserve = false;
		
		// Called directly because UpdateNumber only refreshes the tint when the reserve flag
		// changes.
		UpdateReserveItem(isReserve);
		
		// The finish value is truncated, so 5.7 seeds nowCount with 5, shown as 5.
		UpdateNumber(0, (int)effect.finishValue, effect.finishValue, isReserve);
		
		
	}
	
	
	public UISprite restTimeGauge;
	//スキルゲージ円グラフレスポンシブに使う目印
	public Transform flashObject;
	
	private float maxCount;
	private float invMaxCount;
	
	protected bool isExecCount;
	
	public MstSkillData.FINISH_TYPE finishType;
	
	protected virtual void ActivateIcon(EffectData effect)
	{
		switch(effect.finishType)
		{
			//回数制
			case MstSkillData.FINISH_TYPE.EXEC_COUNT:
				SetActivate(countTypeSpriteRoot, true);
				SetActivate(timeTypeSpriteRoot, false);
				
				SetActivate(numberSpriteRoot, true);
				
				isExecCount = true;
				break;
			//時間制
			case MstSkillData.FINISH_TYPE.SECONDS:
				SetActivate(countTypeSpriteRoot, false);
				SetActivate(timeTypeSpriteRoot, true);
				
				SetActivate(numberSpriteRoot, true);
				
				break;
				
			default:
				SetActivate(countTypeSpriteRoot, true);
				SetActivate(timeTypeSpriteRoot, false);
				
				SetActivate(numberSpriteRoot, false);
				break;
		}
	}
	
	protected void SetActivate(GameObject obj, bool isActive)
	{
		if(obj != null && obj.activeSelf != isActive) {
			obj.SetActive(isActive);
		}
	}
	
	public void UpdateNumber(int time, float finishValue, float maxValue, bool isReserve = false)
	{
		float preMaxCount = maxCount;
		
		// A new or negative time clears the totals; calls with the same time add up, so several
		// effects at one moment sum their values.
		if(0 > time || time != preTime) {
			nowCount	= 0;
			maxCount = 0;
		}
		
		nowCount 	+= finishValue;
		// Count skills measure against the fixed countMaxCount, 12 by default; others measure
		// against the summed maxValue.
		if(isExecCount) {
			maxCount = countMaxCount;
		} else {
			maxCount += maxValue;
		}
		
		// The reciprocal is recomputed only when the maximum changes; a zero maximum gives 0,
		// keeping the gauge empty.
		if(maxCount != preMaxCount) {
			if(maxCount > 0) {
				invMaxCount = 1F / maxCount;
			} else {
				invMaxCount = 0;
			}
		}
		
		// Adding 0.99 rounds fractional counts up, so 2.3 shows as 3 and 2.0 stays 2.
		dispCount = (int)(nowCount + 0.99F);
		

		preTime 		= time;
		
		
		if(this.isReserve != isReserve) {
			UpdateReserveItem(isReserve);
			
			this.isReserve 	= isReserve;
		}
		
	}
	
	protected virtual void UpdateReserveItem(bool isReserve)
	{
		Color color = activeColor;
		if(isReserve) {
			color = unactiveColor;
		}
		
		if(mainAnimatedAlpha != null) {
			color.a = mainAnimatedAlpha.alpha;
		}
		
		
		for(int i = 0; i < reserveColorSprites.Length; i++) {
			reserveColorSprites[i].color = color;
		}
		
		for(int i = 0; i < reserveColorWidgets.Length; i++) {
			reserveColorWidgets[i].color = color;
		}
	}
	
	
	public void EndSkillIcon()
	{
		preTime = 0;
		
		if(activateAnimator != null) {
			activateAnimator.SetBool(boolKeyActivate, false);
		} else {
			DefaultEndIcon();
		}
	}
	
	private void DefaultEndIcon()
	{
		// Does nothing while the skill is still active.
		if(isActiveSkill) {
			return;
		}
		
		if(endAction != null) {
			endAction(this);
		} else {
			EndActivate();
		}
	}
	
	protected virtual void EndActivate()
	{
		gameObject.SetActive(false);
	}
	
	protected virtual void LateUpdate()
	{
		// Reserve mode shows the minus sprite; resetting _preDispCount forces the digits to redraw
		// when it ends.
		if(isReserve && minusSprite != null) {
			numberSprite.transform.localPosition 	= posBase;
			numberSprite.sprite 						= minusSprite;
			
			_preDispCount = int.MinValue;
			return;
		}
		
		bool isChangedCount = _preDispCount != dispCount;
		
		UpdateDisplayCount(isChangedCount);
		
		if(isChangedCount) {
			// Count skills stay active while the shown count is above 0; time skills end when it
			// reaches 1.
			if(isCountSkill) {
				isActiveSkill = dispCount > 0;
			} else {
				isActiveSkill = dispCount > 1;
			}
			_preDispCount = dispCount;
		}
		
		UpdateRestTimeGauge();
		
		// EndSkillIcon repeats every frame while inactive; with an animator, the icon finishes
		// only once layer 0 reaches animatorDeleatState.
		if(!isActiveSkill) {
			EndSkillIcon();
		
			CheckAnimationEnd();
		}
	}
	
	
	
	private int _preDispCount = int.MinValue;
	
	protected virtual void UpdateDisplayCount(bool isChangedCount)
	{
		if(!isChangedCount) {
			return;
		}
		
		
		int drawCount = dispCount;
		
		if(dispCount >= 10) {
			// For 23, tensDigit is 2 and onesDigit is 3; the ones sprite moves to posOver10 and
			// the tens sprite is made visible.
			int tensDigit	= (int)(drawCount * 0.1F);
			int onesDigit	= drawCount - tensDigit * 10;
			
			DisplayDispCount(numberSprite_10, tensDigit);
			
			if(alphaNumber_10 != null) {
				alphaNumber_10.alpha 	= 1F;
			}
			numberSprite.transform.localPosition 	= posOver10;
			DisplayDispCount(numberSprite, onesDigit);
		} else {
			numberSprite.transform.localPosition	= posBase;
			
			if(alphaNumber_10 != null) {
				alphaNumber_10.alpha 	= 0;
			}
			DisplayDispCount(numberSprite, drawCount);
		}
	}
	
	private void DisplayDispCount(SpriteRenderer spRenderer, int count)
	{
		if(spRenderer == null) {
			return;
		}
		// Counts past the sprite table use the last sprite; negative counts leave the sprite
		// unchanged.
		if(count >= digitSprites.Length) {
			spRenderer.sprite = digitSprites[digitSprites.Length - 1];
		} else if(count >= 0) {
			spRenderer.sprite = digitSprites[count];
		}
	}
	
	private void CheckAnimationEnd()
	{
		if(activateAnimator != null) {
			if(activateAnimator.GetCurrentAnimatorStateInfo(0).IsName(animatorDeleatState)) {
				DefaultEndIcon();
			}
		}
		
	}
	public float gaugeRadius = 20F;
	
	
	protected virtual void UpdateRestTimeGauge()
	{
		if(flashObject == null && restTimeGauge == null) {
			return;
		}
		// per is the remaining fraction capped at 1; for per 0.5 the marker angle is (1.25 - 0.5)
		// * 360 = 270 degrees.
		float per = nowCount * invMaxCount;
		if(maxCount == 0) {
			per = 0;
		}
		if(per > 1) {
			per = 1;
		}
		
		if(flashObject != null) {
			gaugePos 	= Util.GetCirclePosition((1.25F - per) * 360F, gaugeRadius);
			flashObject.transform.localPosition = gaugePos;
		}
		
		if(restTimeGauge != null) {
			restTimeGauge.fillAmount = per;
		}
		
	}
	
	private Vector2 gaugePos;
	
	
	public int countMaxCount = 12;
}
