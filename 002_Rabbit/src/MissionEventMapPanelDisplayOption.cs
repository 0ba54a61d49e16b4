/*
 * Display options for the mission event map panel. openStoryIds is never null; it is an empty list
 * when none is given or when built from request data.
 */
using System.Collections.Generic;

public class MissionEventMapPanelDisplayOption : EventTopPanelDisplayOption {

	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP; } }

	public List<int> openStoryIds { get; private set; }

	public MissionEventMapPanelDisplayOption (int eventId, List<int> openStoryIds = null) : base (eventId)
	{
		this.eventId = eventId;
		if(openStoryIds == null) {
			this.openStoryIds = new List<int>();
		} else {
			this.openStoryIds = openStoryIds;
		}
	}

	public MissionEventMapPanelDisplayOption (AppData param) : base(param)
	{
		// The event id is set only when the request data contains it.
		if( param.ContainsKey(APP_DEFINE.REQUEST_KEY.EVENT_ID) ) {
			eventId = ( int ) param[APP_DEFINE.REQUEST_KEY.EVENT_ID];
		}

		openStoryIds = new List<int>();
	}

}
