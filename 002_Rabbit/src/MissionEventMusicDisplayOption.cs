/*
 * Display options for the mission event music select panel, carrying an area id that defaults to 0
 * and an optional first stage.
 */
using UnityEngine;

public class MissionEventMusicDisplayOption : EventMusicSelectPanelDisplayOption
{
	public int areaId { get; protected set; }

	public override bool HasBackAction { get { return true; } }


	public MissionEventMusicDisplayOption (int eventId, int areaId = 0, MstEventStageData firstStageData = null) : base (eventId)
	{
		this.eventId = eventId;
		this.areaId = areaId;
		this.selectStageData = firstStageData;
	}

	public MissionEventMusicDisplayOption (AppData param) : base(param) 
	{
		if ( param.ContainsKey(APP_DEFINE.REQUEST_KEY.EVENT_ID) ) {
			eventId 		= ( int ) param[APP_DEFINE.REQUEST_KEY.EVENT_ID];
		}

		// area_id is read only when present; otherwise areaId stays 0.
		if ( param.ContainsKey("area_id")) {
			areaId 			= ( int ) param["area_id"];
		}
	}

}
