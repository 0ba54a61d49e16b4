/*
 * Display option for the event ranking panel. The panel id is chosen from the event's type in
 * master data, and the title from an optional ranking type. Types not handled keep the collect
 * ranking panel and the general ranking title.
 */
using UnityEngine;

public class EventRankingPanelDisplayOption : EventPanelDisplayOptionBase
{
	#region implemented abstract members of PanelDisplayOption

	private APP_DEFINE.PANEL_ID _panelId = APP_DEFINE.PANEL_ID.EVENT_COLLECT_RANKING;

	private string _panelTitle = MESSAGE_DEFINE.EVENT.TOP_RANKING;

	public EventRankingPanelDisplayOption( int event_id ):base( event_id ){ SetPanelId (this.eventId); }

	/// <summary>
	/// Only this constructor sets dispRankingType; the others leave its default value.
	/// </summary>
	public EventRankingPanelDisplayOption( int event_id, APP_DEFINE.EVENT.RANKING_TYPE dispRankingType):base( event_id )
	{ 
		this.dispRankingType = dispRankingType;
		SetPanelId (this.eventId);

		// Ranking types not listed keep the TOP_RANKING title.
		switch (dispRankingType) {
		case APP_DEFINE.EVENT.RANKING_TYPE.COLLECTION:
			_panelTitle = MESSAGE_DEFINE.EVENT.TOP_PT_RANKING;
			break;
		case APP_DEFINE.EVENT.RANKING_TYPE.COLLECT_HIGHSCORE:
			_panelTitle = MESSAGE_DEFINE.EVENT.TOP_HS_RANKING;
			break;
		}

	}

	public EventRankingPanelDisplayOption( AppData param ):base( param ){ SetPanelId (this.eventId); }

	#endregion

	public override APP_DEFINE.PANEL_ID PanelId {
		get {
			return _panelId;
		}
	}

	public override string Title {
		get {
			return _panelTitle;
		}
	}

	public override bool HasTitle {
		get {
			return false;
		}
	}

	public override bool ActiveBackButton {
		get {
			return true;
		}
	}

	public override APP_DEFINE.BGM_ID BgmId {
		get { return APP_DEFINE.BGM_ID.CONTINUE; }
	}

	public APP_DEFINE.EVENT.RANKING_TYPE dispRankingType{ get; private set; }

	/// <summary>
	/// Event types other than the two listed keep the current _panelId, initially
	/// EVENT_COLLECT_RANKING; eventId is expected to exist in mstEventData.
	/// </summary>
	private void SetPanelId( int eventId)
	{
		switch (Cache.mst.mstEventData [eventId].eventType) {
		case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_COLLECT_RANKING;
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_RANKING;
			break;
		}
		AppDebug.Log ("----------panelID=" + _panelId);
	}

	public override bool CanBackFromFileDownload
	{
		get{ return true; }
	}
}
