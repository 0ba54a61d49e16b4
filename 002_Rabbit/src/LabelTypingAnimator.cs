/*
 * Reveals typingText on a UILabel one character per typingInterval. SetLabel either starts typing
 * or enters WAITING, during which Update keeps the label blank until StartTypingAnimation is
 * called. With isAuto, an idle animator restarts typing whenever the label's text differs from the
 * last typed text.
 */
using UnityEngine;

public class LabelTypingAnimator : ContentsBehaviour
{
    public enum STATE
    {
        NONE,
        WAITING,
        PLAYING,
    }

    public STATE playState;
    public float typingInterval = 0.05f;
    public bool isAuto = false;
    float now;
    int nowPosition;
    public UILabel typingLabel;
    public string typingText = string.Empty;

    public void SetLabel (string text, bool isDirectStart = false)
    {
        typingText = text;
        now = 0;
        nowPosition = 0;

        if (isDirectStart) {
            playState = STATE.PLAYING;
        } else {
            playState = STATE.WAITING;
        }
    }

    public void StartTypingAnimation ()
    {
        now = 0;
        nowPosition = 0;
        playState = STATE.PLAYING;
    }

    public void Update ()
    {
        if (isAuto) {
            CheckActivate ();
        }

        switch (playState) {
            case STATE.PLAYING:
                SetTypingText ();
                break;
            case STATE.WAITING:
                UtilComponent.SetLabel (typingLabel, string.Empty);
                break;
        }
    }

    void SetTypingText ()
    {
        if (nowPosition >= typingText.Length) {
            // Reaching NONE is what lets CheckActivate pick up new label text.
            playState = STATE.NONE;
            return;
        }

        now += Time.deltaTime;
        // At most one character is added per frame, so intervals shorter than a frame are bounded
        // by the frame rate; 10 characters at 0.05 take about 0.5 seconds.
        if (now >= typingInterval) {
            now = 0;

            UtilComponent.SetLabel (typingLabel, typingText.Substring (0, nowPosition + 1));
            nowPosition++;
        }
    }

    void CheckActivate ()
    {
        if (typingLabel == null || playState != STATE.NONE) {
            return;
        }

        // After a completed run the label holds the full typingText, so this fires only when
        // something else changes the label.
        if (typingText != typingLabel.text) {
            SetLabel (typingLabel.text, true);
        }
    }
}
