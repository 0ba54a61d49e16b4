/*
 * Runs a pre-play countdown as a single coroutine. It shows the countdown animators, waits an
 * optional delay and fades the black curtain in to blackStartAlpha. It then triggers each animator
 * in turn with its matching action, optionally plays the start animation, fires the stored
 * callbacks, and fades the curtain out. The two SetCountDown overloads store different callbacks
 * before starting the coroutine. SetCountDownActions must be called before the coroutine reaches
 * the countdown loop for its actions to run. Actions and callbacks are cleared after one use, so
 * each setup fires them once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class OtoStartCountDown : OtoBehavior
{
    public Animator[] countDownAnimators;
    public Animator startAnimator;

    public SpriteRenderer blackCurtain;
    public float countDownWaitTime = 0.8f;

    /// <summary>
    /// Stored by the first SetCountDown overload; invoked after the countdown and then set to null.
    /// </summary>
    private Action CallBackResume;
    /// <summary>
    /// Stored by the second overload together with callTime and gameContext, which are passed back
    /// to it unchanged.
    /// </summary>
    private Action<int, OtoGameContext> CallBackStartBGM;
    private int callTime;
    private OtoGameContext gameContext;

    private List<GameObject> countDownItems;

    /// <summary>
    /// Entry i runs alongside countDownAnimators[i]; one extra entry at index
    /// countDownAnimators.Length runs after the last animator.
    /// </summary>
    private Action[] countDownActions;

	[SerializeField]
	private bool test;

    public float blackStartAlpha = 0.3f;

    public float blackAlphaSpeed = 0.2f;

    private bool isPlayStartAnimation;

	protected override void Awake()
	{
		base.Awake ();
        // Starts as an empty array so the Length checks in StartCountDown pass when no actions
        // were set.
        countDownActions = new Action[] { };
	}

    public void SetCountDownActions(params Action[] actions)
    {
        countDownActions = actions;
    }

	public void SetCountDown(Action callback, bool flag = true)
    {
        CallBackResume = callback;
        isPlayStartAnimation = flag;
		StartCoroutine(StartCountDown(0f));
    }

    public void SetCountDown(Action<int, OtoGameContext> callback, int time, float waitTime, OtoGameContext context, bool flag = true)
    {
        CallBackStartBGM = callback;
        callTime = time;
        gameContext = context;
        isPlayStartAnimation = flag;
        StartCoroutine(StartCountDown(waitTime));
    }

    IEnumerator StartCountDown(float waitTime)
    {
		foreach(var item in countDownAnimators)
		{
			item.enabled = true;
			item.gameObject.SetActive (true);
		}
        yield return new WaitForSeconds(waitTime);

		Color col = Color.white;
        blackCurtain.gameObject.SetActive(true);
        // Alpha rises by 1 per second from the curtain's current alpha, so fading from 0 to the
        // default 0.3 takes about 0.3 s.
        while (true)
        {
            col = blackCurtain.color;
            float alpha = col.a;
            alpha += Time.deltaTime;
            col.a = alpha;
            blackCurtain.color = col;
            if(alpha >= blackStartAlpha)
            {
                break;
            }
            yield return null;
        }

        int cnt = 0;

        foreach (var anim in countDownAnimators)
		{
			anim.SetTrigger ("countdown");
            // Example: with 3 animators and 4 actions, actions 0 to 2 fire with each trigger and
            // action 3 fires after the loop; missing or null entries are skipped.
            if(countDownActions.Length > cnt && countDownActions[cnt] != null)
            {
                countDownActions[cnt]();
            }
            cnt++;
			yield return new WaitForSeconds (countDownWaitTime);
		}
        if (countDownActions.Length > cnt && countDownActions[cnt] != null)
        {
            countDownActions[cnt]();
        }
        // Reset so a later countdown does not replay these actions unless new ones are set.
        countDownActions = new Action[] { };

        if (isPlayStartAnimation)
        {
            startAnimator.SetTrigger("start");
            yield return new WaitForEndOfFrame();
        }

        // The BGM callback fires before the resume callback, and both fire before the animators
        // are hidden.
        if (CallBackStartBGM != null)
        {
            CallBackStartBGM(callTime, gameContext);
            CallBackStartBGM = null;
        }

        if (CallBackResume != null)
        {
            CallBackResume();
			CallBackResume = null;
        }

        foreach(var item in countDownAnimators)
		{
			item.gameObject.SetActive (false);
		}
        // Alpha falls by blackAlphaSpeed per second; at the default 0.2, fading from 0.3 takes
        // about 1.5 s, and the loop ends once alpha drops below zero.
        while (true)
        {
            col = blackCurtain.color;
            float alpha = col.a;
            alpha -= Time.deltaTime * blackAlphaSpeed;
            col.a = alpha;
            blackCurtain.color = col;
            if (alpha < 0)
            {
                break;
            }
            yield return null;
        }
        blackCurtain.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity calls this with pause true or false; animators are frozen while the application is
    /// paused and resumed afterwards.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (countDownAnimators != null)
        {
            foreach (var item in countDownAnimators)
            {
                if (null != item)
                    item.enabled = !pause;
            }
        }
    }
}
