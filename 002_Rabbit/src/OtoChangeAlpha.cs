/*
 * Plays a one-shot alpha flash on a group of graphics. SetFlash arms it, and Update then raises
 * the group's alpha at alphaSpeed per second until it reaches flashBaseAlpha times the requested
 * alpha. It holds there for intervalTime, then lowers the alpha back to zero. When it goes idle it
 * fires the optional end callback once. ReservedAlpha pairs a target alpha with a callback.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds a target alpha and the callback that goes with it.
/// </summary>
internal class ReservedAlpha
{
    public float alphaTo;
    public System.Action callback;

    public ReservedAlpha(float alpha, System.Action call)
    {
        alphaTo = alpha;
        callback = call;
    }
}

public class OtoChangeAlphas : MonoBehaviour
{
    public enum CHANGE_STATE
    {
        NONE,
        UP,
        WAIT,
        BACK,
    }

    public OtoAnimatedAlphaPlural alphas;
    public int onceChangeCount = 3;
    public float alphaSpeed = 5.0f;
    public float flashBaseAlpha = 0.5f;
    public float intervalTime = 0.1f;
    private float alphaTo;
    private float nowTime;

    System.Action EndCallBack;

    public bool isActive;
    public CHANGE_STATE state;

    void Awake()
    {
    }

    /// <summary>
    /// The current alpha is not reset, so a flash started mid-fade rises from wherever the alpha is
    /// now. A second call replaces any pending callback without invoking it.
    /// </summary>
    public void SetFlash(float alpha, System.Action callback = null)
    {
        alphaTo = alpha;
        EndCallBack = callback;
        isActive = true;
        state = CHANGE_STATE.UP;
    }
    
    void Update()
    {
        if (isActive)
        {
            switch (state)
            {                 
                case CHANGE_STATE.UP: 

                    alphas.alpha += Time.deltaTime * alphaSpeed;
                    // No clamp, so the alpha can overshoot by one frame's step. With speed 5, base
                    // 0.5 and alpha 1, the threshold is 0.5, reached in about 0.1 s from zero. If
                    // the alpha is already above the threshold, WAIT starts on the first frame.
                    if (alphas.alpha >= flashBaseAlpha * alphaTo)
                    {
                        nowTime = 0.0f;
                        state = CHANGE_STATE.WAIT;
                    }
                    break;
                case CHANGE_STATE.WAIT:

                    nowTime += Time.deltaTime;
                    if (nowTime >= intervalTime)
                    {
                        state = CHANGE_STATE.BACK;
                    }
                    break;

                case CHANGE_STATE.BACK: 

                    // May end slightly below zero, because the last step is not clamped.
                    alphas.alpha -= Time.deltaTime * alphaSpeed;
                    if (alphas.alpha <= 0.0f)
                    {
                        // The flag and state are cleared before the callback runs, so the callback
                        // sees the component idle.
                        isActive = false; state = CHANGE_STATE.NONE;
                        ChangeEnd();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Invokes the callback at most once per SetFlash, then drops the reference.
    /// </summary>
    void ChangeEnd()
    {
        if (EndCallBack != null)
        {
            EndCallBack();
            EndCallBack = null;
        }
    }
}
