/*
 * Runs stage-edge animations from a pool of animators in time with the beat. InitSpeed scales the
 * animator speed to the tempo. PerformBeat skips performInterval beats, then starts the first idle
 * pooled animator. HideItem and ApearItem1 switch the effect and its attribute colours off and on.
 * UpdateApearance runs a timed, index-ordered trigger sequence only while waitForTrigger is
 * positive.
 */
using UnityEngine;

using DG.Tweening;

public class OtoTensionGimicStageEdge : OtoTensionGimicBase
{
    const string EdgeTrigger = "Action";
    float waitForTrigger;
    float nowTriggerTime;
    int nowTriggerIndex;

    public Animator edgeAnimator;
    public float animSpeedBase = 0.2f;
    public OtoColorAttributeItems attributeList;

    public int performInterval = 1;
    int nowCount;
    bool isHide;
    float edgeAnimSpeed = 1.0f;

    public AnimatorDeleater[] stageEdgeAnimators;

    protected override void Awake ()
	{
		base.Awake ();
		nowTriggerIndex = 0;
		waitForTrigger = 0.0f;
	}

    public override void InitSpeed (float intervalTime)
    {
        // For example, base 0.2 with a 0.5 s interval gives speed 0.4.
        edgeAnimSpeed = animSpeedBase / intervalTime;
        edgeAnimator.speed = edgeAnimSpeed;
        for (int i = 0; i < stageEdgeAnimators.Length; i++)
        {
            stageEdgeAnimators[i].myAnimator.speed = edgeAnimSpeed;
        }
    }

	public override void HideItem ()
	{
        isHide = true;
        base.HideItem();
        attributeList.HideItem(); 
    }
      
    public override void ApearItem1 ()
    {
        isHide = false;
        base.ApearItem1();
        attributeList.isHide = false;
        attributeList.ChangeAttribute(OtoGameRunner.Instance.Game.GetNowAttribute());
    }
    
    public override void PerformBeat (float intervalTime, float invInterval)
    {
        if (isHide) return;

        if (intervalTime > 2.0f)
        {
            intervalTime = 2.0f;
        }

        // With performInterval 1, one beat is skipped and the next performs, so it fires every
        // second beat; 0 fires every beat.
        if (nowCount < performInterval)
        {
            nowCount ++;
            return;
        }

        nowCount = 0;

        if (stageEdgeAnimators.Length > 0)
        {
            Perform2(intervalTime);
        }

        if (edgeAnimator != null)
        {
            edgeAnimator.speed = edgeAnimSpeed;
        }
    }

    void Perform2(float intervalTime)
    {
        if (isHide) return;

        // Picks the first animator that is not playing. If all are busy, this beat starts nothing.
        int setIndex = -1;
        for (int i = 0; i < stageEdgeAnimators.Length; i++)
        {
            if (!stageEdgeAnimators[i].isPlaying)
            {
                setIndex = i;
                break;
            }
        }

        if (setIndex >= 0)
        {
            stageEdgeAnimators[setIndex].Init(EdgeTrigger);
            stageEdgeAnimators[setIndex].myAnimator.speed = edgeAnimSpeed;
        }
    }

	public override void UpdateApearance (int _gimicLev5zel)
	{
		if (waitForTrigger > 0.0f)
		{
			nowTriggerTime += Time.deltaTime;
			
			// Every waitForTrigger seconds, this starts the next animator in index order.
			if (nowTriggerTime >= waitForTrigger)
			{
				nowTriggerTime = 0.0f;
				if (nowTriggerIndex < stageEdgeAnimators.Length)
				{
					if (!stageEdgeAnimators[nowTriggerIndex].isPlaying)
					{
                        stageEdgeAnimators[nowTriggerIndex].Init(EdgeTrigger);
                        stageEdgeAnimators[nowTriggerIndex].myAnimator.speed = edgeAnimSpeed;
					}
				}
				// The index advances even when the animator was busy. The sequence ends after the
				// last index.
				nowTriggerIndex ++;
				if (nowTriggerIndex >= stageEdgeAnimators.Length)
				{
					waitForTrigger = 0.0f;
				}
			}
		}
	}

	public override void ChangeAttribute (OtoAttribute.ATTRIB attribute)
	{
		base.ChangeAttribute (attribute);

        attributeList.ChangeAttribute(attribute);
	}
} 
