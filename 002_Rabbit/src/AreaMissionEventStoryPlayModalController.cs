/*
 * Fills a modal for one event mission map. ViewActionPrep takes the map master data, the API data
 * and a callback from the display option, then sets the title and then the mission info before
 * calling ViewPreped. The title joins the area name and the map name, using numbered fallbacks
 * when either name is empty. The mission info finds the map's content in the master cache, looks
 * up the user's progress for it, shows the clear icon if that mission is cleared, and hands the
 * progress to the list view.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using const_event = APP_DEFINE.EVENT;

/// <summary>
/// ストーリー再生モーダル
/// </summary>
public class AreaMissionEventStoryPlayModalController : ModalController 
{
	#region LMB - View を添付する

	/// <summary>モーダルのタイトル</summary>
	public UILabel lblModalTitle;

	/// <summary> ミッション情報　</summary>
	public AreaMissionEventMissionListDataView listDataView;


	/// <summary>クリアマークのオブジェクト親</summary>
	public GameObject objClearIcon;

	#endregion

	#region Var - Member

	int eventId;
	bool isSendApi;

	MstEventMissionMapData mMapData;
	AreaMissionEventTopApiData apiData;
	AreaMissionEventStoryPlayModalDislpayOption dispOpt;
	Action endAction;

	/// <summary> モーダル Titleの修飾子{0} エリア、 {1} チャプター </summary>
	public string strFormatTitle = "{0}  {1}";
	/// <summary> エリア名修飾子 id </summary>
	public string strFormatAreaName = "第{0}話";
	/// <summary> マップ名修飾子 ミッションNo </summary>
	public string strFormatMapName = "ミッション{0}";


	#endregion


	#region oerride function

	/// <summary>
	/// モーダルに来たデータから情報表示
	/// </summary>
	/// <returns>The view.</returns>
	protected override void ViewActionPrep()
	{
		dispOpt = modalDispOpt as AreaMissionEventStoryPlayModalDislpayOption;

		mMapData = dispOpt.mMapData;
		eventId = mMapData.eventId;
		apiData = dispOpt.apiData;
		endAction = dispOpt.endAction;

		SetModalTitle ();

		SetMissionInfo ();

		ViewPreped();
	}


	/// <summary>
	/// モーダルのタイトル
	/// </summary>
	void SetModalTitle()
	{
		MstEventMissionAreaData mAreaData = Cache.mst.eventMissionAreaData [eventId] [mMapData.areaId];

		string mapName = mMapData.mapName;
		// A null or empty map name falls back to the mission number, so mapNo 3 gives "ミッション3".
		if (mapName == null || mapName == string.Empty)
		{
			mapName = string.Format (strFormatMapName, mMapData.mapNo);
		}

		// エリア名
		string areaName = mAreaData.areaName;
		if (areaName == null || areaName == string.Empty)
		{
			areaName = string.Format (strFormatAreaName, mAreaData.areaNo);
		}

		// Area "第2話" and map "ミッション3" give "第2話  ミッション3", with two spaces between them.
		UtilComponent.SetLabel (lblModalTitle, string.Format (strFormatTitle, areaName, mapName));
	}

	/// <summary>
	/// Miiton情報の描画
	/// </summary>
	void SetMissionInfo()
	{
		MstEventMissionContentData mContentData = null;

		// マップIDからコンテンツの情報を抜き取る
		IDictionary<int, MstEventMissionContentData> mEventMissionContentData = Cache.mst.eventMissionContentData[eventId];
		// Keeps the first content on this map in dictionary order; the user lookup below needs
		// such an entry to exist.
		foreach (KeyValuePair<int, MstEventMissionContentData> vp in mEventMissionContentData)
		{
			if (vp.Value.mapId != mMapData.mapId)
			{
				continue;
			}
			mContentData = vp.Value;
			break;
		}

		// Three-level lookup of area id, then map id, then mission id; each key must exist in the
		// API data.
		UserEventAreaMissionContentData uContentData = apiData.userContentDataDict[mMapData.areaId][mMapData.mapId][mContentData.missionId];

		// チェックマーク 判定
		bool check = uContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
		// The clear icon is shown only for MISSION_STATUS.CLEAR.
		UtilComponent.SetActive (objClearIcon, check);

		// リストデータ　
		listDataView.Init (eventId, uContentData, apiData, null);
	}


	#endregion

}
