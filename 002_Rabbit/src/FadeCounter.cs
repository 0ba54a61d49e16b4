/*
 * Interpolates linearly between two values over a duration. Each UpdateFade call advances it by
 * Time.deltaTime, so calling it once per frame tracks real time.
 */
using System;
using UnityEngine;

public class FadeCounter
{
    private bool _isFadeing;
    public bool isFadeing {
        get { return _isFadeing; }
        private set { _isFadeing = value; }
    }

    float fromValue;
    float toValue;
    float nowTime;
    float endTime;
    Action endAction;

    public FadeCounter (float from, float to, float time, System.Action callback = null)
    {
        InitFadeCounter (from, to, time, callback);
    }

    public void InitFadeCounter (float from, float to, float time, System.Action callback = null)
    {
        fromValue = from;
        toValue = to;
        endTime = time;
        nowTime = 0;
        endAction = callback;

        // No change, or a non-positive time, ends the fade at once and runs the callback
        // immediately, even from inside the constructor.
        if (from == to || time <= 0) {
            EndFadeing ();
            return;
        }

        isFadeing = true;
    }

    public float UpdateFade ()
    {
        if (!isFadeing || endTime == 0) {
            return toValue;
        }

        nowTime += Time.deltaTime;

        // Reaching the end this way only clears isFadeing; endAction runs only through EndFadeing.
        if (nowTime >= endTime) {
            isFadeing = false;
            return toValue;
        }

        // Example: from 0 to 10 over 2 seconds, after 0.5 seconds t is 0.25 and the result is 2.5.
        float t = nowTime / endTime;

        return Mathf.Lerp (fromValue, toValue, t);
    }

    public void EndFadeing ()
    {
        // Runs the callback at most once, clearing it after use.
        isFadeing = false;
        if (endAction != null) {
            endAction ();
            endAction = null;
        }
    }

}
