/*
 * Friend-select panel for appeal events whose back handling depends on the current appeal live
 * type. Mission live types first call the unset_user_mission API and go back from that call's
 * success handler. Other live types go back at once.
 */
using System.Collections.Generic;

public class AppealEventFriendSelectPanel : LiveFriendSelectPanelController
{
    public override void OnBack()
    {
        if( IsProcess( true, true, true, true ) ){
            return;
        }

        APP_DEFINE.EVENT.LIVE_TYPE liveType = MusicInterface.Instance.appealLiveType;
        if (liveType == APP_DEFINE.EVENT.LIVE_TYPE.SPECIFIC_STAGE_MISSION)
        {
            // A specific-stage mission also hides the stage, stops the BGM and resets the stage
            // data on the event page before leaving. The cast assumes the current page is an
            // EventPageController.
            EventPageController controller = (EventPageController)AppMgrs.page.CurrentPage;
            controller.StageApear(false);
            controller.StopBGM();
            controller.ResetStageData();
        }

        // Only the two mission live types need the user mission cleared on the server before going
        // back.
        bool isUnsetApi = false;
        switch (liveType)
        {
            case APP_DEFINE.EVENT.LIVE_TYPE.ANY_STAGE_MISSION:
            case APP_DEFINE.EVENT.LIVE_TYPE.SPECIFIC_STAGE_MISSION:
                isUnsetApi = true;
                break;
        }

        if (isUnsetApi == false)
        {
            AppMgrs.scene.BackPanel();
            return;
        }

        int eventId = MusicInterface.Instance.playEventId;
        IDictionary<object, object> param = new Dictionary<object, object>() { {"event_id", eventId } };
        string apiPath = string.Format("event/{0}/top/unset_user_mission", eventId);
        ApiAccess api = new ApiAccess(apiPath, param, ApiSuccessUnsetMission);
        AppMgrs.access.AccessSet(api);
    }

    void ApiSuccessUnsetMission(ServerAccess access, AppData resultData)
    {
        AppMgrs.scene.BackPanel();
    }
}
