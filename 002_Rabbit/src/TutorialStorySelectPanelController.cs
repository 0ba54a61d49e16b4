/*
 * Tutorial story select panel that points the player at one story. ViewActionWillApper reads
 * story_id from the step's parameters. One frame later, SetSelectMarkar marks that story, or, when
 * none matches, the first unfinished story, with the other unfinished ones as sub targets. For
 * story IDs of 5 and up, FrameIn slides the list to a set y and moves the panel's clip offset in
 * step. Choosing a story opens the tutorial adventure page.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialStorySelectPanelController : StorySelectPanelController
{
    public TutorialDispOnlyTarget displayOnlyTarget;
    /// <summary>
    /// Set once a main target is chosen and reset on every prep.
    /// </summary>
    private bool wasMainSet;

    /// <summary>
    /// Stays 0 unless the step's parameters name a story.
    /// </summary>
    private int targetStoryId ;
    [SerializeField]
    [DisplayName("5章以降表示時のフレームイン時間")]
    private float durationForEndPosY;
    [SerializeField]
    [DisplayName("5章以降にフォーカスさせる際のy位置")]
    private float endPosY = 260;

    protected override void MoveNext ()
    {
        // The selection flag is cleared before the adventure page opens with a new tutorial
        // adventure panel.
        ProcessDecrement ();
        this.isSelectStory = false;
		AppMgrs.scene.Next ((PageDisplayOption)new AdventurePageDsiplayOption(), (PanelDisplayOption)(new TutorialAdventurePanelDisplayOption ()), false);
	}


    protected override void ViewActionPrep()
    {
        this.InitDisplayOnlyTarget ();
        base.ViewActionPrep();
    }

    protected override void ViewActionWillApper()
    {
        var param = Cache.user.param.tutorialData.appPanelParam;
        if (param.ContainsKey ("story_id")) {
            targetStoryId = (int)param ["story_id"];
        }

        base.ViewActionWillApper ();

        // Marking is deferred one frame after the base setup.
        this.CallbackWaitForFrame (this.SetSelectMarkar);
    }

    protected override void FrameIn()
    {
        
        // IDs below 5, including 0 when no story was named, use the normal frame in.
        if (this.targetStoryId < 5) {
            base.FrameIn();
        } else {
            var panel = currentBinder.GetComponent<UIPanel> ();
            var clipOffset = panel.clipOffset;
            // y adds up elapsed seconds so that the clip offset runs from 0 to -endPosY over the
            // same duration as the move. With endPosY 260 and a 0.5 s duration, after 0.25 s the
            // offset is -130.
            var y = 0f;
            currentBinder.transform.SetLocalPositionY (startOffsetY);
            currentBinder.transform.DOLocalMoveY (endPosY, durationForEndPosY)
                .SetEase (Ease.Linear)
                .OnUpdate(()=>{
                    y += Time.deltaTime;
                    clipOffset.y = Mathf.Lerp(0, -endPosY, y / this.durationForEndPosY);
                    panel.clipOffset = clipOffset;
                })
                .OnComplete(()=>{
                    // Sets the final offset exactly, since summed frame times need not land on the
                    // duration.
                    clipOffset.y = -endPosY;
                    panel.clipOffset = clipOffset;
                    currentBinder.UpdateView();
                });
        }
    }


    private void InitDisplayOnlyTarget ()
    {
        wasMainSet = false;
        if (displayOnlyTarget == null) {
            displayOnlyTarget = PrefabBehaviour.Load<TutorialDispOnlyTarget> (PREFAB_PATH.PARTS.TUTORIAL.DISPLAY_ONLY_TARGET, transform, null);
            displayOnlyTarget.ViewWillApper ();
        }
    }

    private void SetSelectMarkar ()
	{
        if(currentBinder != null) {
            this.displayOnlyTarget.SetDragScrollView (currentBinder.scrollView);
        }

        //もし遷移前にストーリーを見ていたら.
        foreach (StoryDataView storyDataView in this.viewStoryDataList) {

            // Every view with the target ID becomes main target in turn, so the last match wins.
            if (this.targetStoryId > 0 && this.targetStoryId == storyDataView.mStoryData.storyId) {
                this.wasMainSet = true;
                this.displayOnlyTarget.SetMainTarget (storyDataView.gameObject);
            }
        }

        if (this.wasMainSet) {
            return;
        }

        //以下ストーリーを見ていなかった場合.

        foreach (StoryDataView storyDataView in this.viewStoryDataList) {
            // Finished stories are skipped. The first unfinished story becomes the main target and
            // each later one a sub target.
            if (storyDataView.status != APP_DEFINE.UNLOCK_STATUS.FINISHED) {
                if (!wasMainSet) {
                    wasMainSet = true;
                    this.displayOnlyTarget.SetMainTarget (storyDataView.gameObject);
                } else {
                    this.displayOnlyTarget.AddSubTarget (storyDataView.gameObject);
                }
            }
        }
	}
}
