/*
 * Display options for the mission event stage panel: no back button but a back action, closable,
 * continuing BGM, and an area id plus an optional response that ResetResultData clears.
 */
using UnityEngine;

public class MissionEventStageDisplayOption : EventPanelDisplayOptionBase
{
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_MISSION_STAGE; } }

	public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.CONTINUE; } }

	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT [PanelId]; } }

	public override bool ActiveBackButton { get { return false ; } }

	public override bool HasBackAction { get { return true; } }

    public override bool IsClosable { get { return true; } }
	public int viewAreaId { get; private set; }

	public AppData resultData { get; private set; }

	public void ResetResultData() {
		resultData = null;
	}

	public MissionEventStageDisplayOption (int eventId, int viewAreaId, AppData resultData = null) : base (eventId)
	{
		this.eventId = eventId;
		this.viewAreaId = viewAreaId;
		this.resultData = resultData;
	}

	public MissionEventStageDisplayOption (AppData param) : base(param) 
	{
		// Unlike the map and music options, both keys are read without a presence check;
		// resultData stays null on this path.
		eventId 		= ( int ) param[APP_DEFINE.REQUEST_KEY.EVENT_ID];
		viewAreaId 		= ( int ) param["area_id"];
	}

}
