/*
 * Steps through a story scene one row per tap. InitAnim loads the rows for an event and scene and
 * sets maxIndex to their count. Each tap either advances the typewriter text list or starts
 * NextSequence, which swaps in the actor and message for the current row and increments index.
 * Both modes share index. Once index reaches maxIndex, a tap fires the finish trigger, and
 * AnimEndAll runs the callback and deactivates the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AreaMissionStoryAnimViewer : ContentsBehaviour
{
    public float seVolumeRate = 0.5f;
    public Animator mainAnimator;
    public BoxCollider boxCollider;
    public AudioClip [] seFlash;
    public AreaMissionStoryActorTable[] eventStoryActorTable;
    public int index = 0;
    public int maxIndex = 0 ;
    public bool isTypeWriter;
    public TypewriterEffect typewriterEffect;
    [Multiline]
    public List<string> blinkTextContent;
    public UILabel lblText;
    private Action endCallback;
    public string strKeyIntegerSequence = "nextSequence";
    public string strKeyTriggerPlaying = "Playing";
    public string strKeyTriggerOnFinish = "OnFinish";
    public bool isSequenceUpdate;
    IDictionary<int, MstEventStorySceneData> AreaMissionStorySceneData;
    EventAreaMissionStoryActorDataView activeStoryActor;

    public void InitAnim(int eventId, int sceneId, Action endCallback)
    {
        this.endCallback = endCallback;
        AreaMissionStorySceneData = Cache.mst.GetEventStoryScene(eventId, sceneId);
        maxIndex = AreaMissionStorySceneData.Count;
    }

    /// <summary>
    /// In typewriter mode a tap only advances the text; otherwise the scene finishes once index
    /// reaches maxIndex, and taps during a running step are ignored.
    /// </summary>
    public void OnTapScreen()
    {
        if (isTypeWriter)
        {
            UpdateBlinkText();
            return;
        }
        if (maxIndex <= index)
        {
            if (activeStoryActor != null)
            {
                activeStoryActor.HideMessage();
            }
            OnFinish();
            return;
        }
        if (isSequenceUpdate)
        {
            return;
        }
        StartCoroutine(NextSequence());
    }

    IEnumerator NextSequence()
    {
        // This is set before the first yield, so OnTapScreen and OnSkip ignore taps until the step
        // completes.
        isSequenceUpdate = true;
        if (activeStoryActor != null)
        {
            activeStoryActor.HideMessage();
            while (activeStoryActor.isHideMessage) yield return null;
            activeStoryActor = null;
        }
        MstEventStorySceneData mEventScene = AreaMissionStorySceneData[index];
        // The loop has no break, so when several entries share an actor id, the last one wins.
        for (int n = 0; n < eventStoryActorTable.Length; n++)
        {
            AreaMissionStoryActorTable storyActor = eventStoryActorTable[n];
            if (storyActor.Key == mEventScene.actorId)
            {
                activeStoryActor = storyActor.Value;
            }
        }
        // Only an actor not yet shown gets ViewActor. An actor already on screen just receives the
        // new message.
        if (!activeStoryActor.isFirstView)
        {
            activeStoryActor.ViewActor(mEventScene);
        }
        activeStoryActor.ViewMessage(mEventScene);
        index++;
        yield return null;
        isSequenceUpdate = false;
    }

    void UpdateBlinkText()
    {
        if (blinkTextContent.Count <= 0) return;
        // A tap while text is typing completes it at once; the next tap shows the next entry. With
        // two entries, the taps go: show 0, finish, show 1, finish, and then OnFinish once index
        // reaches 2.
        if (typewriterEffect.isActive)
        {
            typewriterEffect.Finish();
        }
        else
        {
            if (blinkTextContent.Count <= index)
            {
                OnFinish();
            }
            else
            {
                typewriterEffect.myText = blinkTextContent[index];
                UtilComponent.SetLabel(lblText, blinkTextContent[index]);
                index++;
            }
        }
    }

    public void AnimPlayFlash(int no)
    {
        // A flash number beyond seFlash is ignored. Volume is seVolumeRate times the option SE
        // volume, for example 0.5 × 0.8 = 0.4.
        if (seFlash.Length > no)
            AppMgrs.audio.sourceMusic.Source.PlayOneShot(seFlash[no], seVolumeRate * Cache.kvsOption.seVolume);
    }

    public void ColliderOn()
    {
        boxCollider.enabled = true;
    }

    public void OnFinish()
    {
        mainAnimator.SetTrigger(strKeyTriggerOnFinish);
    }

    public void AnimEndAll()
    {
        if (endCallback != null) endCallback();
        UtilComponent.SetActive(this.gameObject, false);
    }
    public void OnSkip()
    {
        if (isSequenceUpdate) return;
        // Setting index to maxIndex makes the tap path hide any active message and finish, and
        // OnFinish then sets the trigger once more.
        index = maxIndex;
        OnTapScreen();
        OnFinish();
    }
}
