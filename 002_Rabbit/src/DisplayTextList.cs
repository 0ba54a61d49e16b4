/*
 * Pages through a list of messages, shown either with a TypewriterEffect that substitutes the
 * user's story name or directly on a label. InitText must run first. Each PushNext then completes
 * a message that is still typing or moves to the next one, and invokes actionAllTextRead once the
 * list is exhausted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DisplayTextList : ContentsBehaviour
{
    public TypewriterEffect typingAnimator;
    public UILabel label;


    private int nowMessageIndex;
    List<string> messageList;
    System.Action actionAllTextRead;

    public DisplayTextList ()
    {
    }

    public void InitText (List<string> messageList, Action actionAllTextRead)
    {
        this.messageList = messageList;
        this.actionAllTextRead = actionAllTextRead;
        nowMessageIndex = 0;
        // An empty list still shows an empty string, and the callback fires on the next PushNext.
        var nowText = (this.messageList.Count <= 0)
            ? string.Empty
                : this.messageList [nowMessageIndex];
        if (typingAnimator != null) {
            typingAnimator.charsPerSecond = Cache.kvsOption.textSpeedVolume;
            // The message is used as a format string, so {0} becomes the story name.
            typingAnimator.myText = string.Format (nowText, Cache.user.param.storyName);
        } else if (label != null) {
            UtilComponent.SetLabel (label, nowText);
        } else {
            // With nothing to display text on, the callback runs immediately.
            this.actionAllTextRead ();
        }
    }

    public void PushNext ()
    {
        // A push while characters are still appearing only finishes the line and plays a sound; it
        // does not advance.
        if (typingAnimator && typingAnimator.isActive) {
            AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);
            typingAnimator.Finish ();
            return;
        }

        // Next
        nowMessageIndex++;
        if (nowMessageIndex < messageList.Count) {
            var nowText = messageList [nowMessageIndex];
            if (typingAnimator != null) {
                typingAnimator.myText = string.Format (nowText, Cache.user.param.storyName);
            } else {
                // The label path shows the message without formatting.
                UtilComponent.SetLabel (label, nowText);
            }
        } else {
            // The index keeps growing, so every push after the last message calls the callback
            // again.
            if (actionAllTextRead != null) {
                actionAllTextRead ();
            }
        }
    }

}
