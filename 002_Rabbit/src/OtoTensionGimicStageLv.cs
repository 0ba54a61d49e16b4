/*
 * Stage-level tension gimic that forwards most calls to its truss and stage-edge child gimics when
 * they are assigned. It also manages its own items: alpha lists set by level, background colours
 * that pulse along bgAlphaCurve, stage circle attribute colours, fever alpha and a hit animator.
 * UpdateApearance is the per-frame entry point that advances the background pulse. PerformBeat
 * rescales the pulse speed from the beat rate.
 */
using UnityEngine;

public class OtoTensionGimicStageLv : OtoTensionGimicBase
{
    public bool setDebug = false;
    /// <summary>
    /// Overwritten on every UpdateApearance call.
    /// </summary>
    public int gimicLevel;

    /// <summary>
    /// Set to int.MinValue in Awake so the first UpdateApearance always applies the level alpha.
    /// </summary>
    private int prevLevel;
    public OtoTensionGimicBase gimicTruss;
    public OtoTensionGimicBase gimicStageEdge;
    public OtoAlphaTo[] changeAlphaList;

    public OtoAnimatedAlphaPlural feverItemAlpha;

    public OtoColorAttributeItems backGroundColors;
	public OtoColorAttributeItems stageCircle;
	public Animator hitAnimator;
    public string strTriggerHit = "isHit";
    /// <summary>
    /// The default curve runs from 0 at 0 to 1 at 1 and flattens at the top.
    /// </summary>
    public AnimationCurve bgAlphaCurve = new AnimationCurve(
        new Keyframe(0,0,0,1f),
        new Keyframe(1f,1f,1f,0f)
    );
    public float bgAlphaSpeed = 1f;
    /// <summary>
    /// Current position on bgAlphaCurve, bounced between 0 and 1.
    /// </summary>
    public float bgAlphaRate = 0;
    private float nowBgSpeed;
    /// <summary>
    /// Magnitude of the bounce speed; set from bgAlphaSpeed in Awake and rescaled in PerformBeat.
    /// </summary>
    private float useAlphaSpeed = 1f;

    public UITweener[] tweens;

    protected override void Awake()
    {
        base.Awake();
        prevLevel = int.MinValue;
        nowBgSpeed = useAlphaSpeed;
        useAlphaSpeed = bgAlphaSpeed;
    }
    public override void InitSpeed(float intervalTime)
    {
        if(gimicTruss != null)
        {
            gimicTruss.InitSpeed(intervalTime);
        }
        if(gimicStageEdge != null)
        {
            gimicStageEdge.InitSpeed(intervalTime);
        }
        foreach(var tween in tweens)
        {
            if (tween != null)
            {
                // Multiplies each tween's current duration, so repeated calls compound: a 0.5 s
                // tween after calls with 2 and then 2 lasts 2 s.
                tween.duration = tween.duration * intervalTime;
            }
        }
    }

    public override void ApearItem1()
    {
        base.ApearItem1();
        if(backGroundColors != null)
        {
            backGroundColors.isHide = false;
            backGroundColors.ChangeAttribute(OtoGameRunner.Instance.Game.GetNowAttribute(), float.MinValue);
        }
    }

    public override void ApearItem2()
    {
        base.ApearItem2();
        if (gimicStageEdge != null)
        {
            gimicStageEdge.ApearItem1();
        }
        if (gimicTruss != null)
        {
            gimicTruss.ApearItem1();
        }
    }

    public override void HideItem()
    {
        base.HideItem();
        if(gimicStageEdge != null)
        {
            gimicStageEdge.HideItem();
        }
        if(gimicTruss != null)
        {
            gimicTruss.HideItem();
        }
        if (backGroundColors != null)
        {
            backGroundColors.HideItem();
        }
    }

    public override void UpdateApearance(int _gimicLevel)
    {
        base.UpdateApearance(_gimicLevel);
        gimicLevel = _gimicLevel;
        if (gimicLevel != prevLevel)
        {
            // Example: level 0 gives alpha 0.5, level 2 gives 0.75, and level 4 gives 1.0.
            // Inactive items are skipped and are not updated until the level changes again.
            float alpha = 0.5f + _gimicLevel * 0.125f;
            foreach(var a in changeAlphaList)
            {
                if(a.gameObject.activeInHierarchy)
                {
                    a.SetAlphaTo(alpha);
                }
            }
            prevLevel = gimicLevel;
        }
        if (gimicStageEdge != null)
        {
            gimicStageEdge.UpdateApearance(gimicLevel);
        }
        if (gimicTruss != null)
        {
            gimicTruss.UpdateApearance(gimicLevel);
        }
        if(backGroundColors != null)
        {
            // Example: at speed 2 with 0.3 s elapsed, the rate rises by 0.6. On reaching 1 it is
            // clamped and the speed flips sign, so it bounces between 0 and 1.
            bgAlphaRate += nowBgSpeed *  Time.deltaTime;
            if(bgAlphaRate >= 1)
            {
                nowBgSpeed = -useAlphaSpeed;
                bgAlphaRate = 1;
            }
            else if(bgAlphaRate <= 0)
            {
                nowBgSpeed = useAlphaSpeed;
                bgAlphaRate = 0;
            }
            // The same curve alpha is applied to every non-null background colour item.
            float alpha = bgAlphaCurve.Evaluate(bgAlphaRate);
            foreach (var item in backGroundColors.colorAttributeList)
            {
                if (item != null)
                {
                    item.SetAlpha(alpha);
                }
            }
        }
    }

    public override void ChangeGimicLevel(int level, int _gimicLevelPrev)
    {
        base.ChangeGimicLevel(level, _gimicLevelPrev);
        if(gimicStageEdge != null)
        {
            gimicStageEdge.ChangeGimicLevel(level, _gimicLevelPrev);
        }
        if (gimicTruss != null)
        {
            gimicTruss.ChangeGimicLevel(level, _gimicLevelPrev);
        }
    }

    public override void PlayFeverAnim(bool isMaxTension, bool isPlayingMovie = true)
	{
        if (gimicStageEdge != null)
        {
            gimicStageEdge.PlayFeverAnim(isMaxTension, isPlayingMovie);
        }
        if (gimicTruss != null)
        {
            gimicTruss.PlayFeverAnim(isMaxTension, isPlayingMovie);
        }

        if(feverItemAlpha != null)
        {
            if (isMaxTension)
            {
                // Fever items fade fully in at max tension and out otherwise.
                feverItemAlpha.AlphaTo(1);
            }
            else
            {
                feverItemAlpha.AlphaTo(0);
            }
        }
    }

    public override void PerformBeat(float intervalTime, float invInterval)
	{
        // Example: bgAlphaSpeed 1 with invInterval 2 gives one 0-to-1 sweep in 0.5 s. nowBgSpeed
        // picks up the new value only when the rate next hits 0 or 1.
        useAlphaSpeed = bgAlphaSpeed * invInterval;

        if (gimicStageEdge != null)
        {
            gimicStageEdge.PerformBeat(intervalTime, invInterval);
        }
        if (gimicTruss != null)
        {
            gimicTruss.PerformBeat(intervalTime, invInterval);
        }
    }

	public override void ChangeAttribute(OtoAttribute.ATTRIB attribute)
	{
		base.ChangeAttribute (attribute);

		if(stageCircle != null)
		{
			stageCircle.ChangeAttribute(attribute, float.MinValue);
		}
        if (backGroundColors != null)
        {
            backGroundColors.ChangeAttribute(attribute, float.MinValue);
        }
        if (gimicStageEdge != null)
        {
            gimicStageEdge.ChangeAttribute(attribute);
        }
        if (gimicTruss != null)
        {
            gimicTruss.ChangeAttribute(attribute);
        }
    }

    public override void PerformeVoltageSkill(OtoAttribute.ATTRIB attribute)
    {
        // Switches every stage circle colour item into the voltage-skill mode for the attribute;
        // ResetVoltageSkill switches them back.
        foreach (var item in stageCircle.colorAttributeList)
        {
            item.ModeChange(true, attribute);
        }
    }

    public override void ResetVoltageSkill(OtoAttribute.ATTRIB attribute)
    {
        foreach (var item in stageCircle.colorAttributeList)
        {
            item.ModeChange(false, attribute);
        }
    }

    public override void HitPerfect()
	{
		// The hit trigger fires only when an animator is assigned.
		if (hitAnimator != null)
		{
			hitAnimator.SetTrigger (strTriggerHit);
		}
	}
}
