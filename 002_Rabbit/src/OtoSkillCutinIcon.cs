/*
 * Plays a skill cut-in. EmitSkillCutinIcon chooses the icon for the skill's main effect type,
 * writes the skill's comment into the label under the matching root, starts the icon and sets the
 * state to UPPER. Update then runs a fade state machine: it raises alpha at alphaSpeed per second
 * to 1, holds for activeTime seconds, and lowers it back to 0. It then hides everything and
 * disables the component. InitSkillCutinIcon must be called first to cache each icon's alpha
 * component.
 */
using UnityEngine;

public class OtoSkillCutinIcon : OtoBehavior
{
	public OtoAnimatedAlphaPlural mainAlpha;
	
	public GameObject skillWithOutIconRoot;
	public UILabel skillTextWithOutSkillIcon; 
	
	public GameObject skillWithIconRoot;
	public UILabel skillTextWithSkillIcon; 
	
	public enum STATE
	{
		NONE,
		UPPER,
		APPEAR,
		DOWNER,
	}
	public STATE state = STATE.NONE;
	
	private bool isUseSkillIcon;
	
	public OtoSkillIcon scoreUpSkillIcon;
	private OtoAnimatedAlphaPlural scoreUpAlpha;
	
	public OtoSkillIcon comboContinueSkillIcon;
	private OtoAnimatedAlphaPlural comboContinueAlpha;
	
	public OtoSkillIcon judgeUpSkillIcon;
	private OtoAnimatedAlphaPlural judgeUpAlpha;
	
	public OtoSkillIcon judgeWideSkillIcon;
	private OtoAnimatedAlphaPlural judgeWideAlpha;
	
	public OtoSkillIcon judgeNarrowSkillIcon;
	private OtoAnimatedAlphaPlural judgeNarrowAlpha;
	
	public OtoSkillIcon voltageUpSkillIcon;
	private OtoAnimatedAlphaPlural voltageUpAlpha;
	
	
	private OtoSkillIcon 				useSkillIcon;
	private OtoAnimatedAlphaPlural 	useAnimateAlpha;
	
	/// <summary>
	/// With the defaults, alphaSpeed 0.5 gives a 2 second fade in, a 0.5 second hold and a 2 second
	/// fade out.
	/// </summary>
	public float alphaSpeed = 0.5F; 
	public float activeTime = 0.5F;
	
	private float nowAlpha;
	private float nowTime;
	
	
	public void InitSkillCutinIcon()
	{
		if(scoreUpSkillIcon != null) {
			scoreUpAlpha = scoreUpSkillIcon.GetComponent<OtoAnimatedAlphaPlural>();
		}
		if(comboContinueSkillIcon != null) {
			comboContinueAlpha = comboContinueSkillIcon.GetComponent<OtoAnimatedAlphaPlural>();
		}
		if(judgeUpSkillIcon != null) {
			judgeUpAlpha = judgeUpSkillIcon.GetComponent<OtoAnimatedAlphaPlural>();
		}
		if(judgeWideSkillIcon != null) {
			judgeWideAlpha = judgeWideSkillIcon.GetComponent<OtoAnimatedAlphaPlural>();
		}
		if(judgeNarrowSkillIcon != null) {
			judgeNarrowAlpha = judgeNarrowSkillIcon.GetComponent<OtoAnimatedAlphaPlural>();
		}
		if(voltageUpSkillIcon != null) {
			voltageUpAlpha = voltageUpSkillIcon.GetComponent<OtoAnimatedAlphaPlural>();
		}
		
		// Called with null, Emit only enables the component and passes the current icon to
		// SetActive with false; state stays NONE, so Update does nothing.
		EmitSkillCutinIcon(null);
	}
	
	
	public void EmitSkillCutinIcon(MstSkillData skillData)
	{
		// Enabling here lets Update run again after EndCutinSkillIcon disabled the component.
		base.enabled = true;
		
		SetActive(useSkillIcon, false);
		
		if(skillData == null) {
			return;
		}
		
		// Effect types without a case leave these null, which routes the text to the root without
		// an icon.
		useSkillIcon		= null;
		useAnimateAlpha		= null;
		
		switch(skillData.mainEffect.effectType)
		{
			//スコアアップ
			case MstSkillData.EFFECT_TYPE.SCORE_UP_SOLID:
			// Both score-up variants share one icon.
			case MstSkillData.EFFECT_TYPE.SCORE_UP_RATIO:
				useSkillIcon	= scoreUpSkillIcon;
				useAnimateAlpha	= scoreUpAlpha;
				break;
				
				
			//コンボ継続
			case MstSkillData.EFFECT_TYPE.COMBO_CONTINUE:
				useSkillIcon	= comboContinueSkillIcon;
				useAnimateAlpha	= comboContinueAlpha;
				break;
				
			//判定アップ
			case MstSkillData.EFFECT_TYPE.JUDGE_UP:
				useSkillIcon	= judgeUpSkillIcon;
				useAnimateAlpha	= judgeUpAlpha;
				break;
			//判定幅広
			case MstSkillData.EFFECT_TYPE.JUDGE_WIDE:
				useSkillIcon	= judgeWideSkillIcon;
				useAnimateAlpha	= judgeWideAlpha;
				break;
			//判定幅狭
			case MstSkillData.EFFECT_TYPE.JUDGE_NARROW:
				useSkillIcon	= judgeNarrowSkillIcon;
				useAnimateAlpha	= judgeNarrowAlpha;
				break;
				
				
			//ボルテージアップ
			case MstSkillData.EFFECT_TYPE.VOLTAGE_UP:
				useSkillIcon	= voltageUpSkillIcon;
				useAnimateAlpha	= voltageUpAlpha;
				break;
		
				
		}
		isUseSkillIcon = useSkillIcon != null;
		SetActive(skillWithIconRoot, isUseSkillIcon);
		SetActive(skillWithOutIconRoot, !isUseSkillIcon);
		
		
		if(useSkillIcon != null) {
			if(skillTextWithSkillIcon != null) {
				skillTextWithSkillIcon.text = skillData.liveComment;
			}
			
			useSkillIcon.gameObject.SetActive(true);
			
			// No end action is passed, so the icon finishes through its own EndActivate.
			useSkillIcon.StartSkillIcon(skillData.mainEffect);
		} else {
			if(skillTextWithOutSkillIcon != null) {
				skillTextWithOutSkillIcon.text = skillData.liveComment;
			}
		}
		
		
		// Alpha restarts at 0 even when a cut-in is still playing, so a new emit restarts the
		// fade.
		nowAlpha = 0;
		UpdateAlpha(0);
		
		state = STATE.UPPER;
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(state)
		{
			case STATE.UPPER:
				nowAlpha += (Time.deltaTime * alphaSpeed);
				UpdateAlpha(nowAlpha);
				// nowAlpha may overshoot 1 here; the APPEAR step resets it to exactly 1 before the
				// fade out.
				if(nowAlpha >= 1) {
					nowTime = 0;
					state = STATE.APPEAR;
				}
				break;
				
			case STATE.APPEAR:
				nowTime += Time.deltaTime;
				if(nowTime >= activeTime) {
					nowAlpha = 1F;
					state = STATE.DOWNER;
				}
				
				break;
				
			case STATE.DOWNER:
				nowAlpha -= (Time.deltaTime * alphaSpeed);
				UpdateAlpha(nowAlpha);
				if(nowAlpha <= 0) {
					EndCutinSkillIcon();
				}
				break;
		
		}
	
	}
	
	/// <summary>
	/// Only the shared alpha and the chosen icon's alpha are driven; icons not in use keep their
	/// own value.
	/// </summary>
	private void UpdateAlpha(float alpha)
	{
		if(mainAlpha != null) {
			mainAlpha.alpha = alpha;
		}
		if(useAnimateAlpha != null) {
			useAnimateAlpha.alpha = alpha;
		}
	}
	
	/// <summary>
	/// Disabling the component stops Update until the next EmitSkillCutinIcon re-enables it.
	/// </summary>
	private void EndCutinSkillIcon()
	{
		SetActive(skillWithIconRoot, false);
		SetActive(skillWithOutIconRoot, false);
		
		SetActive(useSkillIcon, false);
		
		useSkillIcon 	= null;
		useAnimateAlpha = null;
		
		base.enabled = false;
		state = STATE.NONE;
	}
	
}
