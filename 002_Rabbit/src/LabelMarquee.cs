/*
 * Scrolls a single-line label sideways when its printed width exceeds the visible width, which is
 * the panel clip width less twice the softness, or marqueeWidhWhenNoPanel when there is no panel.
 * Update drives a state machine: MOVE_LEFT and MOVE_RIGHT shift the label from basePosition toward
 * an offset at nowSpeed, and WAITING counts up to nextWaitTime. When either finishes, Update calls
 * nextAction. Each action sets the next target, speed, state and nextAction, so every MOVE_TYPE
 * forms its own loop of phases. ENTER does nothing in Update and acts as a hold.
 */
using System;
using UnityEngine;

public class LabelMarquee : ContentsBehaviour
{
    public int marqueeWidhWhenNoPanel = 240;
    public UIPanel mPanel;
    public UILabel mLabel;
    public float marqueeSpeed = 30f;
    public float backMarqueeSpeed = 400f;
    public float waitTimeLeft = .5f;
    public float waitTimeRight = .5f;
    public bool useStartPosition = true;
    public bool isActive = true;
    /// <summary>
    /// Text length at the last measurement; Update re-measures when it changes.
    /// </summary>
    private int prevTextLength;

    public bool isRemoveUnUsePanel;
    public MOVE_TYPE marqueeTypeLeft;

    internal bool needMarquee = false;
    public Vector3 basePosition;

    public bool forceMarquee = false;

    float labelWidth;
    float panelWidth;
    float panelSoftNess;

    float nowPosX;
    float endPosX;
    float nowTime;
    float nowSpeed;

    float nextWaitTime;

    private Action nextAction;
    private Action endAction;

    private STATE state = STATE.NONE;
    public enum MOVE_TYPE
    {
        JUSTMARQUEE,
        ALL_HIDE_MARQUEE,
        JUSTMARQUEE_B,
        CONSTANT_VELOCITY_TOP_STOP,
    }

    private enum STATE
    {
        NONE,
        ENTER,
        MOVE_LEFT,
        MOVE_RIGHT,
        WAITING
    }

    public override void Awake ()
    {
        InitMarquee ();
    }

    /// <summary>
    /// Waits waitTimeRight, then EndStartWait brings the label back to offset 0 before the cycle
    /// starts.
    /// </summary>
    public void StartMarquee ()
    {
        isActive = true;

        nowTime = 0;
        nextWaitTime = waitTimeRight;
        nextAction = EndStartWait;
        state = STATE.WAITING;
    }

    void EndStartWait ()
    {
        endPosX = 0;

        nextAction = FirstMoveStart;

        // A label left of its origin returns rightward at the faster back speed. Otherwise it
        // moves left to 0, which is reached at once if it is already there.
        if (nowPosX < 0) {
            state = STATE.MOVE_RIGHT;
            nowSpeed = backMarqueeSpeed;
        } else {
            state = STATE.MOVE_LEFT;
            nowSpeed = marqueeSpeed;
        }
    }

    /// <summary>
    /// Puts the label back at basePosition and stops scrolling until StartMarquee is called.
    /// </summary>
    public void ResetMarquee ()
    {
        endPosX = 0;
        nowPosX = 0;
        mLabel.transform.localPosition = basePosition;
        MoveEnd ();
    }

    void InitMarquee ()
    {
        mLabel.maxLineCount = 1;
        mLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        prevTextLength = mLabel.text.Length;
        labelWidth = mLabel.printedSize.x;

        if (mPanel != null) {
            panelWidth = mPanel.baseClipRegion.z - (panelSoftNess * 2);
        } else {
            panelWidth = marqueeWidhWhenNoPanel;
            panelSoftNess = 0;
        }

        // basePosition is captured only on the first measurement; later re-measures snap the label
        // back to it.
        if (useStartPosition && state == STATE.NONE) {
            basePosition = mLabel.transform.localPosition;
        } else {
            mLabel.transform.localPosition = basePosition;
        }

        nowPosX = 0;

        // Example: a 300 wide label in a 240 wide view scrolls, and JUSTMARQUEE moves it 60 to the
        // left.
        needMarquee = labelWidth > panelWidth;
        //強制マーキー判定
        if (forceMarquee) {
            needMarquee = true;
        }
        // Once the panel is destroyed, later re-measures fall back to marqueeWidhWhenNoPanel.
        if (!needMarquee && isRemoveUnUsePanel && mPanel != null) {
            Destroy (mPanel);
        }
    }

    /// <summary>
    /// Estimated length of one cycle: the travel distance divided by marqueeSpeed, plus both waits.
    /// Example: JUSTMARQUEE with a 300 label and a 240 view at speed 30 gives 60 / 30 + 0.5 + 0.5 =
    /// 3 seconds. CONSTANT_VELOCITY_TOP_STOP counts only the waits, and a non-positive speed
    /// returns 0.
    /// </summary>
    internal float GetLoopTime ()
    {
        float time = 0;

        if (marqueeSpeed > 0) {
            switch (marqueeTypeLeft) {
                case MOVE_TYPE.JUSTMARQUEE:
                case MOVE_TYPE.JUSTMARQUEE_B:
                    time = Mathf.Abs (labelWidth - panelWidth) / marqueeSpeed;
                    break;
                case MOVE_TYPE.ALL_HIDE_MARQUEE:
                    time = Mathf.Abs (labelWidth + (panelSoftNess * 2)) / marqueeSpeed;
                    break;
            }

            time += waitTimeLeft;
            time += waitTimeRight;
        }

        return time;
    }

    public void Update ()
    {
        if (prevTextLength != mLabel.text.Length) {
            InitMarquee ();
            prevTextLength = mLabel.text.Length;
        }

        if (!isActive || !needMarquee) {
            return;
        }

        switch (state) {
            // On the first active frame this picks the opening phase and waits nextWaitTime, which
            // only CONSTANT_VELOCITY_TOP_STOP sets here.
            case STATE.NONE:
                state = STATE.WAITING;

                switch (marqueeTypeLeft) {
                    case MOVE_TYPE.JUSTMARQUEE:
                    case MOVE_TYPE.ALL_HIDE_MARQUEE:
                    case MOVE_TYPE.JUSTMARQUEE_B:
                        nextAction = FirstMoveStart;
                        break;
                    case MOVE_TYPE.CONSTANT_VELOCITY_TOP_STOP:
                        nextWaitTime = waitTimeRight;
                        nextAction = SetRevercePosition;
                        break;
                }

                break;
            case STATE.MOVE_LEFT:
                nowPosX -= Time.deltaTime * nowSpeed;
                mLabel.transform.localPosition = basePosition + (Vector3.right * nowPosX);
                // endPosX is a distance, so leftward moves end at the negative offset -endPosX;
                // any overshoot from the last frame is kept.
                if (nowPosX <= -endPosX) {
                    nowTime = 0;
                    nextAction ();
                }
                break;
            case STATE.MOVE_RIGHT:
                nowPosX += Time.deltaTime * nowSpeed;
                mLabel.transform.localPosition = basePosition + (Vector3.right * nowPosX);
                if (endPosX <= nowPosX) {
                    nowTime = 0;
                    nextAction ();
                }
                break;
            case STATE.WAITING:
                nowTime += Time.deltaTime;
                if (nowTime > nextWaitTime) {
                    nowTime = 0;
                    nextAction ();
                }
                break;
        }
    }

    private void FirstMoveStart ()
    {
        nowTime = 0;

        // CONSTANT_VELOCITY_TOP_STOP has no case here and keeps the previous endPosX.
        switch (marqueeTypeLeft) {
            case MOVE_TYPE.JUSTMARQUEE:
            case MOVE_TYPE.JUSTMARQUEE_B:
                endPosX = labelWidth - panelWidth;
                break;
            case MOVE_TYPE.ALL_HIDE_MARQUEE:
                endPosX = labelWidth + (panelSoftNess * 2);
                break;
        }

        nowSpeed = marqueeSpeed;

        // The state switch is delayed by waitTimeLeft; Update stays idle until then.
        state = STATE.ENTER;
        CallbackWaitForSeconds (() =>
        {
            nextAction = LeftWaitStart;
            state = STATE.MOVE_LEFT;
        }, waitTimeLeft);
    }

    /// <summary>
    /// Pause at the left end before the return phase.
    /// </summary>
    void LeftWaitStart ()
    {
        nowTime = 0;

        nextWaitTime = waitTimeLeft;
        nextAction = SetRevercePosition;
        state = STATE.WAITING;
    }

    /// <summary>
    /// Second half of the cycle. JUSTMARQUEE keeps sliding left to -panelWidth. ALL_HIDE_MARQUEE
    /// jumps to the right edge and slides back to 0 at backMarqueeSpeed. JUSTMARQUEE_B leaves to
    /// the left at back speed and re-enters from the right. CONSTANT_VELOCITY_TOP_STOP slides from
    /// 0 until the whole label width has passed.
    /// </summary>
    private void SetRevercePosition ()
    {
        nowTime = 0;

        switch (marqueeTypeLeft) {
            case MOVE_TYPE.JUSTMARQUEE:
                endPosX = panelWidth;
                nowSpeed = marqueeSpeed;
                nextAction = ReverceMoveEnd;
                state = STATE.MOVE_LEFT;
                break;
            case MOVE_TYPE.ALL_HIDE_MARQUEE:
                endPosX = 0;
                nowPosX = panelWidth + panelSoftNess;
                mLabel.transform.localPosition = basePosition + (Vector3.right * nowPosX);
                nowSpeed = backMarqueeSpeed;
                nextAction = ReverceMoveEnd;
                state = STATE.MOVE_LEFT;
                break;
            case MOVE_TYPE.JUSTMARQUEE_B:
                endPosX = labelWidth + panelSoftNess;
                nowSpeed = backMarqueeSpeed;
                nextAction = ReverceMoveStart;
                state = STATE.MOVE_LEFT;
                break;

            case MOVE_TYPE.CONSTANT_VELOCITY_TOP_STOP:
                nowPosX = 0;
                endPosX = labelWidth;
                nowSpeed = marqueeSpeed;
                nextAction = ReverceMoveStart;
                state = STATE.MOVE_LEFT;
                break;
        }
    }

    /// <summary>
    /// Runs once the label has left the view. It notifies endAction, places the label just past the
    /// right edge and slides it left to 0.
    /// </summary>
    private void ReverceMoveStart ()
    {
        if (endAction != null) {
            endAction ();
        }
        if (mPanel != null) {
            nowPosX = panelWidth + (panelSoftNess * 2);
        } else {
            nowPosX = panelWidth;
        }
        mLabel.transform.localPosition = basePosition + (Vector3.right * nowPosX);

        endPosX = 0;
        nextAction = ReverceMoveEnd;
        state = STATE.MOVE_LEFT;
    }

    /// <summary>
    /// Closes a cycle, sets where the next one starts and waits waitTimeRight. For JUSTMARQUEE
    /// without a panel, nowPosX stays where the move ended.
    /// </summary>
    private void ReverceMoveEnd ()
    {
        nowTime = 0;

        switch (marqueeTypeLeft) {
            case MOVE_TYPE.JUSTMARQUEE:
                nextAction = FirstMoveStart;
                if (mPanel != null) {
                    nowPosX = panelWidth + panelSoftNess;
                }
                break;
            case MOVE_TYPE.ALL_HIDE_MARQUEE:
            case MOVE_TYPE.JUSTMARQUEE_B:
                nextAction = FirstMoveStart;
                nowPosX = 0;
                break;
            case MOVE_TYPE.CONSTANT_VELOCITY_TOP_STOP:
                nextAction = SetRevercePosition;
                nowPosX = 0;
                break;
        }

        mLabel.transform.localPosition = basePosition + (Vector3.right * nowPosX);

        nextWaitTime = waitTimeRight;
        state = STATE.WAITING;
    }

    private void MoveEnd ()
    {
        // ENTER together with isActive false keeps Update from moving the label.
        state = STATE.ENTER;
        isActive = false;
    }

    /// <summary>
    /// Sets the end action.
    /// テキストを表示して、画面から消えた時に行いたい場合に使用
    /// </summary>
    /// <param name="endAction">End action.</param>
    public void SetEndAction (Action endAction)
    {
        this.endAction = endAction;
    }
}
