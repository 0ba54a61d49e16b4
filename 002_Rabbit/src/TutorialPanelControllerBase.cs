/*
 * Shared base for tutorial panels. During prep it queues adventure assets for the current tutorial
 * actor. It sends the current step to the server and moves to the step named in the reply, and it
 * shows the tutorial dialog with messages from the step's panel parameters. AdvanceNextStep,
 * ApiSuccessTutorialData and MoveNextPage run in that order. Subclasses can replace MoveNextPage,
 * ShowDialog and EndTalking; EndTalking runs when the dialog's NEXT button is pressed.
 */
using System.Collections.Generic;

public class TutorialPanelControllerBase : PanelController 
{
    protected override void ViewActionPrep()
    {
        var actorId = this.GetActorId ();
        //cpkを落としておく.
        if (Cache.mst.charaActor.ContainsKey (actorId)) {
            PreDownloader.AddAdvCpk (Cache.mst.charaActor [actorId]);
            if (actorId != APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID) {
                PreDownloader.AddAdvCpk (Cache.mst.charaActor [APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID]);
            }
        }
        // ViewPreped is reached whether or not any download was queued.
        this.ViewPreped ();
    }

    protected void AdvanceNextStep()
	{
		var param = new Dictionary<object,object>
		{
			{"step_id",Cache.user.param.tutorialStep}
		};

		var api = new ApiAccess ("tutorial/update/index", param
			, this.ApiSuccessTutorialData);

		AppMgrs.access.AccessSet (api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessTutorialData (Access access, AppData appData)
	{
		// The next step comes from next_step_id inside the reply's action object.
		var nextStepID = (int)appData ["action"] ["next_step_id"];

        this.MoveNextPage (nextStepID);
    }
    protected virtual void MoveNextPage(int stepId)
    {
        AppDebug.Log("MoveNextPage:" + stepId);
        // The step ID must exist in the tutorial master table; its own MoveNext performs the move.
        MstTutorialData next = Cache.mst.tutorial [stepId];
        next.MoveNext ();
    }

	protected int GetActorId ()
	{
		var currentTutoial = Cache.user.param.tutorialData;
		return currentTutoial.actorId;
	}

	protected void LoadPrecidentModal (int actorId , string message, string appKey)
	{
		// Wraps the single message so both overloads share one path.
		var messageList = new List<string>{ message};

		this.LoadPrecidentModal (actorId, messageList, appKey);
	}

	protected void LoadPrecidentModal (int actorId , List<string> messageList, string appKey = "message")
	{
		// An actorId of 0 falls back to the default tutorial actor.
		if (actorId == 0) {
			actorId = APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID;
		}
		var appPanelParam = Cache.user.param.tutorialData.appPanelParam;

		// When the step's panel parameters hold appKey, those messages replace the caller's list
		// entirely. An array value gives one message per element; any other value gives one
		// message.
		if (appPanelParam.ContainsKey (appKey)) {
			messageList = new List<string> ();
			//メッセージがあれば.
			var value = appPanelParam [appKey];
			if (value.IsArray) {
				foreach (AppData itm in value) {
					messageList.Add ((string)itm);
				}
			} else {
				messageList.Add((string)appPanelParam[appKey]);
			}
		}

		this.ShowDialog (actorId, messageList);
	}

	protected virtual void ShowDialog (int actorId, List<string> messageList) {
		DialogManager.Show<TutorialPresidentDialogController>(false)
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
			.SetData(actorId, messageList)
			.SetDecideButton("NEXT", APP_DEFINE.SE_ID.DONE, _ =>
				{
					// EndTalking is empty here, so NEXT does nothing more unless a subclass
					// overrides it.
					this.EndTalking();
				},0);
	}

	protected virtual void EndTalking () {
		
	}

}
