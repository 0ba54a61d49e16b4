/*
 * Shows a floating score gain on two OtoCounter4 counters, one for the normal part and one for the
 * brooch bonus. Init must run once to initialize both counters at 0. ShowScoreText then sets their
 * Values, which the counters animate in their own Update, and fires the animation triggers.
 * EffectEnd hands the object back through the stored callback.
 */
using UnityEngine;
using System;

public class OtoDispScoreText : OtoBehavior
{
    [SerializeField]
    private OtoCounter4 labelCounterForBrooch;

    [SerializeField]
    private Animator       broochAnimator;

    public OtoCounter4 labelCounter;
    Animator						    playingAnim;

    public Transform				    textRoot;
    public Vector3					    basePosition;

    public Transform					plusSprite;
    const float						    plusPosRate = 20;
    int                                 prevLength = 0;
    public bool                         setUnActive = false;

    Action<GameObject>					_callBack;

    bool                                initialized = false;

    const string                        ANIMATION_TRIGGER = "setSuccess";

    protected override void Awake()
    {
        base.Awake();
        initialized = false;

        playingAnim = labelCounter.GetComponent<Animator>();
    }

    public void Init()
    {
        if (initialized) return;

        initialized = true;

        // NORMAL SCORE
        labelCounter.Initialize();
        labelCounter.Value = 0;
        labelCounter.UpdateDigitsImmediately();

        // BROOCH USE
        labelCounterForBrooch.Initialize();
        labelCounterForBrooch.Value = 0;
        labelCounterForBrooch.UpdateDigitsImmediately();
    }

	public void ShowScoreText(Transform parent, int addScore, int addBroochScore, Action<GameObject> callBack)
	{
        _callBack = callBack;

        // Passing false keeps the local transform, not the world position.
        if (transform.parent != parent && parent != null)
        {
            transform.SetParent(parent, false);
        }

        // The plus sprite is placed from the digit count of the total, before the brooch part is
        // subtracted.
        SetGridPerLine(addScore.ToString().Length);

        // When addBroochScore is 0 or less, the brooch counter keeps its previous value and its
        // animation is not triggered.
        if (addBroochScore > 0)
        {
            addScore -= addBroochScore;

            labelCounterForBrooch.Value =  addBroochScore;
        }

        labelCounter.Value = addScore;

        if (gameObject.activeInHierarchy)
        {
            playingAnim.SetTrigger(ANIMATION_TRIGGER);
            if (addBroochScore > 0)
            {
                broochAnimator.SetTrigger(ANIMATION_TRIGGER);
            }
        }
    }

    /// <summary>
    /// Outside top-left layout, the plus sprite moves 20 units left per digit: 4 digits put it 80
    /// left of basePosition. prevLength is only updated when plusSprite exists.
    /// </summary>
    void SetGridPerLine(int count)
    {
        if (prevLength != count)
        {
            if (plusSprite)
            {
                prevLength = count;

                if (labelCounter.isTopLeft)
                {
                    plusSprite.localPosition = basePosition;
                }
                else
                {
                    plusSprite.localPosition = basePosition + (Vector3.left * (plusPosRate * count));
                }
            }
        }
    }

    public void SetPositionRandom(float rangeX, float rangeY)
    {
        // x and y are uniform within their ranges, and the offset adds no z, so z comes from
        // basePosition.
        Vector3 offsetPos = new Vector3(UnityEngine.Random.Range(-rangeX, rangeX), UnityEngine.Random.Range(-rangeY, rangeY));

        textRoot.localPosition = offsetPos + basePosition;
    }

	public void EffectEnd()
	{
        if (setUnActive) labelCounter.gameObject.SetActive(false);
        _callBack(gameObject);
    }

    public void AddSkillEffect()
    {
        if (labelCounter != null)
        {
            // Both counters show full sub digits for half a second, then fade over the final
            // second.
            labelCounter.SetSubAlpha(1f, 1.5f);
            labelCounterForBrooch.SetSubAlpha(1f, 1.5f);
        }
    }

    /// <summary>
    /// Fever shows rainbow sub digits with no end time, and leaving fever hides them; only the main
    /// counter is affected.
    /// </summary>
    public void SetFever(bool isFever)
    {
        if (labelCounter.isRainbowColor == isFever)
        {
            return;
        }

        labelCounter.isRainbowColor = isFever;

        if (isFever)
        {
            labelCounter.SetSubAlpha(1,-1);
        }
        else
        {
            labelCounter.SetSubAlpha(0,0);
        }
    }
}
