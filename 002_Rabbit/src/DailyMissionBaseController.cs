/*
 * Loads the live-type daily mission for this panel and hands it to the viewer. ViewActionPrep
 * requests user/mission/mission/index. The success handler wraps the mission entry in
 * MissionApiData and queues the background image before ViewPreped, so ViewActionInstantiate can
 * pass both to viewer.Init.
 */
using UnityEngine;

public class DailyMissionBaseController : PanelController
{
    private MstMissionData mMissionData
    {
        get{ return GetOption<DailyMissionTopPanelDisplayOption>().mMissionData; }
    }

    /// <summary>
    /// Always LIVE, and sent to the server as mission_type.
    /// </summary>
    private APP_DEFINE.DAILY_MISSION.MISSION_PANEL_TYPE GetPanelType
    {
        get{ return APP_DEFINE.DAILY_MISSION.MISSION_PANEL_TYPE.LIVE; }
    }

    public DailyMissionLiveViewer viewer;
    private MissionApiData missionApiData;

    protected override void ViewActionPrep()
    {
        ApiGetDailyMissionData();
    }

    protected override void ViewActionInstantiate()
    {
        viewer.Init(missionApiData, mMissionData);
        ViewInstantiated();
    }

    private void ApiGetDailyMissionData()
    {
        System.Collections.Generic.IDictionary<object, object> iSendData = new System.Collections.Generic.Dictionary<object, object>{
            {"mission_type", (int)GetPanelType},
        };
        ApiAccess apiAccess = new ApiAccess("user/mission/mission/index",
                                            iSendData,
                                            ApiSuccessGetDailyMissionData,
            param =>
                                            {
                                                // On error the page is flagged and ViewPreped still
                                                // runs, leaving missionApiData unset.
                                                AppMgrs.page.SetError();
                                                ViewPreped();
                                            });
        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void ApiSuccessGetDailyMissionData(Access access, AppData resultData)
    {
        var appDataList = new System.Collections.Generic.List<AppData>();
        foreach (System.Collections.Generic.KeyValuePair<object, object> kvp in resultData["action"]["mission_list"])
        {
            appDataList.Add((AppData)kvp.Value);
        }

        // Only the first entry of mission_list is used.
        missionApiData = new MissionApiData(appDataList[0]);

        // mMissionData comes from the panel's display option; when it is null, no image is queued.
        if(mMissionData != null)
        {
            PreDownloader.AddImage(mMissionData.bgImageUrl);
        }

        ViewPreped();
    }
}
