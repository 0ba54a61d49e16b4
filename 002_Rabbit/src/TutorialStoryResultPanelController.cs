/*
 * Tutorial story result panel. It takes the previous exp and the result reply from its display
 * option when present, and calls the tutorial result API itself only when no reply was passed in.
 * Leaving the panel advances the current tutorial step.
 */
using System.Collections.Generic;

public class TutorialStoryResultPanelController : StoryResultPanelController
{
    protected override void ApiGetResultData()
    {
        var opt = this.panelDispOpt as TutorialStoryResultPanelDisplayOption;
        if (opt != null) {
            preUserExp = opt.preExp;
        }

        // A display option without a reply, or one of another type, falls back to requesting the
        // result with the current story and step.
        if (opt != null && opt.resultAppData != null) {
            ApiSuccessGetResultData (opt.resultServerAccess, opt.resultAppData);
        } else {
            var param = new Dictionary<object,object>
            {
                {"story_id",Cache.storySelectData.mStory.storyId},
                {"step_id",Cache.user.param.tutorialStep}
            };

            var api = new ApiAccess ("tutorial/scenario/result/index", param
                , this.ApiSuccessGetResultData);
            AppMgrs.access.AccessSet (api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
        }
        
    }

	override protected void MoveNext ()
    {
		var tutorialData = Cache.user.param.tutorialData;
		tutorialData.MoveNext ();
	}
}
