/*
 * Tutorial chapter select panel that highlights one chapter. CreateCahpterDataView records the
 * largest chapter ID it is given. Init runs base.Init and then SetDisplayOnlyTarget, which marks
 * the chapter holding the story named by story_id, or the largest-ID chapter when none is named.
 * Choosing a chapter copies its image to the story page background and opens the tutorial story
 * select panel.
 */
using UnityEngine;

public class TutorialStoryChapterSelectPanelController : StoryChapterSelectPanelController
{
	public TutorialDispOnlyTarget displayOnlyTarget;
    /// <summary>
    /// Starts at int.MinValue so the first chapter passed in always replaces it.
    /// </summary>
    int maxScenarioChapterID = int.MinValue; //最大のIDを持った章を保持しておく.

    protected override void Init()
    {
        base.Init();
        SetDisplayOnlyTarget();
    }

    //表示オンリーのメディアを設定する.
    void SetDisplayOnlyTarget()
    {
        // The marker is loaded only when none is assigned and is reused on later Init calls.
        if (displayOnlyTarget == null) {
            displayOnlyTarget = PrefabBehaviour.Load<TutorialDispOnlyTarget> (PREFAB_PATH.PARTS.TUTORIAL.DISPLAY_ONLY_TARGET, transform, null);
            displayOnlyTarget.ViewWillApper ();
            displayOnlyTarget.SetDragScrollView (scrollView);

        }

        //開始時にパネルを指定するか.
        int targetChapterId = 0;
        var param = Cache.user.param.tutorialData.appPanelParam;
        if (param.ContainsKey ("story_id")) {
            int targetStoryId = (int)param ["story_id"];
            if (Cache.mst.scenarioStory.ContainsKey (targetStoryId)){
                targetChapterId = Cache.mst.scenarioStory[targetStoryId].chapterId;
            }
        }

        // Grid children without a ChapterDataView are skipped, and the loop stops at the first
        // chapter it marks.
        foreach (Transform itm in gridChapterList.transform) {
            var controller = itm.GetComponent<ChapterDataView>();
            if(controller == null){continue;}

			if (targetChapterId > 0) {
                if (controller.chapterId == targetChapterId) {
                    displayOnlyTarget.SetMainTarget (itm.gameObject);
                    break;
                }
            } else {
                if (controller.chapterId == maxScenarioChapterID) {
                    displayOnlyTarget.SetMainTarget (itm.gameObject);
                    break;
                }

            }
        }
    }

    protected override ChapterDataView CreateCahpterDataView(MstScenarioChapterData mstScenarioChatperData, AppData appdata, Transform parent)
    {
        // With chapters 1, 3 and 2 built in that order, the value ends at 3.
        if (mstScenarioChatperData.chapterId >= this.maxScenarioChapterID){
            maxScenarioChapterID = mstScenarioChatperData.chapterId;
        }
        return base.CreateCahpterDataView(mstScenarioChatperData, appdata, parent);
    }

	override protected void MoveNext ()
    {
        // With no chosen chapter view, the background is left unchanged.
        if (chapterDataView != null) {
            this.storyPageController.SetStoryPageBackground(chapterDataView.chapterImage.texture);
        }
		AppMgrs.scene.Next ((PanelDisplayOption)(new TutorialStorySelectPanelDisplayOption ()),false);
	}
}
