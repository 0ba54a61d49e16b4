/*
 * Ends a tutorial story by sending the story and step to the tutorial result API once. It then
 * either shows a notice and moves on, or opens the story page with chapter select, story select
 * and result panels stacked. execApi limits EndStory to one request, and the error callback clears
 * it so the story can be ended again. preExp is saved before the request and handed to the result
 * panel.
 */
using System.Collections.Generic;

public class TutorialStoryAdventurePanelController : StoryAdventurePanelController
{
    private bool execApi = false;
	private bool isSkipResult = false;
	private int preExp;


    public override void EndStory()
	{
		//元となる処理が２回読み込まれてしまうために。１回目を処理した後はスルーするように調整。
		if (this.execApi) {
			return;
		}
		this.execApi = true;
		var tutorialData = Cache.user.param.tutorialData;
		var skipResult = 0;

		// display_result counts as 0 when absent. A value of 0 skips the result panel; any other
		// value shows it.
		if (tutorialData.appPanelParam.ContainsKey ("display_result")) {
			skipResult = (int)tutorialData.appPanelParam ["display_result"];
		} 

		this.isSkipResult = skipResult == 0;
		
        this.ExecResultApi ();
    }

    private void ExecResultApi ()
    {
		// Read before the request; it is passed to the result panel as preExp.
		this.preExp = Cache.user.param.exp;

        var param = new Dictionary<object,object>
		{
			{"story_id",Cache.storySelectData.mStory.storyId},
			{"step_id",Cache.user.param.tutorialStep}
		};

		var api = new ApiAccess ("tutorial/scenario/result/index", param
			, this.ApiSuccessGetResultData
			, false
			, _ => 
			{
				// If the viewer is already gone, execApi stays set and later EndStory calls return
				// early.
				if(this.adventureViewer == null) { return; }
				this.adventureViewer.StoryEndErrorAction();
				this.execApi = false;
			}
		);
		AppMgrs.access.AccessSet (api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

    private void ApiSuccessGetResultData ( ServerAccess access, AppData appData)
    {
		var tutorialData = Cache.user.param.tutorialData;
		AppDataDump.DumpData (tutorialData.appData);
		if (this.isSkipResult) {
			// On skip, the move waits until the server's notice has been shown.
			access.ShowNotice (() => { 
				this.MoveNext(tutorialData);
			});
		} else {
			var pode = new TutorialStoryPageDisplayOption ();
			var chapter = new TutorialChapterSelectPanelDisplayOption ();
			var select = new TutorialStorySelectPanelDisplayOption ();

			var result = new TutorialStoryResultPanelDisplayOption (access, appData, this.preExp);

            // The three panels are stacked under one story page. The result panel gets the reply
            // and the saved exp, so its controller uses them instead of calling the API again.
            AppMgrs.scene.NextMulti ((PageDisplayOption)pode, new PanelDisplayOption[] { chapter, select, result }, false);
		}
	}

	private void MoveNext (MstTutorialData tutorialData){
		AppDebug.Log ("MoveNext.is.Skip:" + this.isSkipResult);
		var panelId = tutorialData.panelID;

		// Any tutorial story panel ID returns to chapter and story select. Any other step moves on
		// through its own MoveNext.
		switch (panelId) {
		case APP_DEFINE.PANEL_ID.TUTORIAL_CHAPTER_SELECT:
		case APP_DEFINE.PANEL_ID.TUTORIAL_STORY_SELECT:
		case APP_DEFINE.PANEL_ID.TUTORIAL_STORY_ADVENTURE:
		case APP_DEFINE.PANEL_ID.TUTORIAL_STORY_RESULT:
			var pode = new TutorialStoryPageDisplayOption ();
			var chapter = new TutorialChapterSelectPanelDisplayOption ();
			var select = new TutorialStorySelectPanelDisplayOption ();
			AppMgrs.scene.NextMulti ((PageDisplayOption)pode, new PanelDisplayOption[] { chapter, select}, false);
			break;

		default:
			tutorialData.MoveNext ();
			break;
		}
	}

}
