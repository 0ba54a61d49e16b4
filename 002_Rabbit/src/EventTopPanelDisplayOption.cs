using UnityEngine;
using System;

public class EventTopPanelDisplayOption : EventPanelDisplayOptionBase
{
	/// <summary>
	/// 閉じられるパネルかどうか
	/// </summary>
	bool closable = false;

	protected APP_DEFINE.PANEL_ID _panelId;
	/// <summary>
	/// 分かれ道無く直で来る場合
	/// </summary>
	public EventTopPanelDisplayOption( int eventId ):base( eventId )
	{
		UniqueConstruct();
	}
	/// <summary>
	/// 分かれ道を実装する場合
	/// </summary>
	/// <param name="param">パラメータ.</param>
	public EventTopPanelDisplayOption( AppData param ):base( param )
	{
		UniqueConstruct();
	}
	/// <summary>
	/// パネルID
	/// </summary>
	/// <value>The panel identifier.</value>
	public override APP_DEFINE.PANEL_ID PanelId {
		get {
			return _panelId;
		}
	}

	public override bool ActiveBackButton {
		get {
			return false;
		}
	}

	public override APP_DEFINE.BGM_ID BgmId {
		get { return APP_DEFINE.BGM_ID.CONTINUE; }
	}

	private bool _isHeaer;

	public override bool HasHeader {
		get { 
			return  _isHeaer; 
		}
	}

	/// <summary>
	/// イベントの種別ごとの判定
	/// </summary>
	/// <value><c>true</c> if this instance is closable; otherwise, <c>false</c>.</value>
	public override bool IsClosable {

		get { return this.closable; }
	}

	/// <summary>
	/// ファイル破損時の戻る操作で、このパネルに戻って良いかどうか
	/// イベント遷移時の定型動作としてくくりだすが、エラーの都合上、falseとなる状態はない
	/// </summary>
	/// <value><c>true</c> if this instance can back from file download; otherwise, <c>false</c>.</value>
	public override bool CanBackFromFileDownload
	{
		get{ return true; }
	}

	public override string Title {
		get {
			// Throws if the panel id has no entry in the name table.
			return MST_MESSAGE.PANEL_NAME_DICT [this.PanelId];
		}
	}

	/// <summary>
	/// Hook for event kinds whose top panel the switch below does not know; runs first.
	/// </summary>
	protected virtual void SetPanelId(int eventId)
	{
	}

	private void UniqueConstruct()
	{
		SetPanelId(this.eventId);

		// eventId of 0 or less leaves the panel id at its default, no header, and not closable.
		if(this.eventId <= 0)
		{
			return;
		}
		// The header flag is read once here, so later changes to the base value are not seen.
		_isHeaer = base.HasHeader;

		// Indexing throws if the master has no entry for this event id.
		MstEventData mstEventData = Cache.mst.mstEventData[this.eventId];

		switch(mstEventData.eventType){
		case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_COLLECT_TOP; 
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_TOP;
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_BINGO_TOP;
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD_SELECT;
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP;
			break;
		//イベント統合によって、ツアーにはvsパネルがもうない
		case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP;
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP;
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.AREA_MISSION:
			_panelId = APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MAP;
			break;
		}

		// TOUR is left out, so tour top panels stay non-closable.
		switch (mstEventData.eventType) {
		case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
		case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
		case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:		
		case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
		case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:

			this.closable = true;
			break;
		}
		AppDebug.Log (System.String.Format ("遷移先イベントID : {0} ／ フッター収納フラグ : {1}", eventId, closable));
	}
}
