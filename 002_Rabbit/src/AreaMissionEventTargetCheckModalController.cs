/*
 * Lists the missions of one event map in a modal. ViewActionPrep takes the map, the API data and a
 * callback, sets the title, and collects the map's mission contents from the master cache. If the
 * map's area is flagged isHideArea, the boss view is filled from the first mission only. Otherwise
 * one list view is cloned per mission and initialised with the user's progress and the callback.
 * The opening animation is held back: ViewModalAnimation is overridden empty, and the
 * CreatePosition coroutine calls the base animation only after rewards, the table and the scroll
 * view are laid out.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// ミッションエリアStoryButton・WaveChipModalController
/// </summary>
public class AreaMissionEventTargetCheckModalController : ModalController 
{
	#region LMB - View を添付する

	/// <summary>Scrollbar</summary>
	public UIScrollView scrollView;

	/// <summary>Cellの描画範囲</summary>
	public UITable tblList;

	/// <summary>モーダルのタイトル</summary>
	public UILabel lblModalTitle;


	/// <summary>ミッション表示用の親Obj</summary>
	public GameObject objMissionRoot;

	/// <summary>ボス専用ミッションの親Obj</summary>
	public GameObject objBossMissionRoot;

	/// <summary> ミッション情報　reward用</summary>
	public AreaMissionEventMissionListDataView missionListBase;

	/// <summary>AreaMissionCheckBossListDataView</summary>
	public AreaMissionEventMissionListDataView bossDataView;

	#endregion


	#region Var - Member
	MstEventMissionMapData mMapData;
	int eventId;
	AreaMissionEventTopApiData apiData;
	AreaMissionEventTargetCheckModalDislpayOption targetDispOpt;
	/// <summary>
	/// Filled only in the non-boss branch, so in the boss layout CreatePosition has no reward views
	/// to adjust.
	/// </summary>
	List<AreaMissionEventMissionListDataView> dataViewList;

	/// <summary>
	/// The event's mission contents whose mapId matches this map, in dictionary order.
	/// </summary>
	List<MstEventMissionContentData> mContentList;

	/// <summary>
	/// Passed on to each mission view's Init.
	/// </summary>
	Action endAction;


	/// <summary> モーダル Titleの修飾子{0} エリア、 {1} チャプター </summary>
	public string strFormatTitle = "{0}  {1}";
	/// <summary> エリア名修飾子 第0話 </summary>
	public string strFormatAreaName = "第{0}話";
	/// <summary> マップ名修飾子 ミッションNo </summary>
	public string strFormatMapName = "ミッション{0}";

	#endregion


	#region oerride function

	/// <summary>
	/// モーダルに来たデータから情報表示
	/// </summary>
	/// <returns>The view.</returns>
	protected override void ViewActionPrep ()
	{
		targetDispOpt = modalDispOpt as AreaMissionEventTargetCheckModalDislpayOption;
		mMapData = targetDispOpt.mMapData;
		eventId = mMapData.eventId;
		apiData = targetDispOpt.apiData;
		endAction = targetDispOpt.endAction;

		// The title comes first, then the views; both must be ready before ViewPreped.
		SetModalData();

		CreateModalInfo ();

		ViewPreped();
	}


	// モーダルのタイトル
	void SetModalData()
	{
		MstEventMissionAreaData mAreaData = Cache.mst.eventMissionAreaData [eventId] [mMapData.areaId];

		string mapName = mMapData.mapName;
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

		UtilComponent.SetLabel (lblModalTitle, string.Format (strFormatTitle, areaName, mapName));
	}

	// 位置調整後に開く表現を開始する
	protected override void ViewActionWillApper ()
	{
		// The coroutine's first step waits a frame, so the base appear step below runs before any
		// layout work.
		StartCoroutine (CreatePosition ());

		base.ViewActionWillApper ();
	}
	// ポジジション調整時に送る
	public override void ViewModalAnimation () {}

	/// <summary>
	/// API情報から通常とボスミッションを切り替え
	/// </summary>
	void CreateModalInfo()
	{
		mContentList = new List<MstEventMissionContentData> ();

		// マップに紐づくミッションを抽出する
		IDictionary<int, MstEventMissionContentData> mEventMissionContentData = Cache.mst.eventMissionContentData[eventId];
		foreach (KeyValuePair<int, MstEventMissionContentData> vp in mEventMissionContentData)
		{
			if (vp.Value.mapId != mMapData.mapId)
			{
				continue;
			}
			MstEventMissionContentData mContentData = vp.Value;
			mContentList.Add (mContentData);
		}

		// Areas flagged isHideArea get the boss layout, and only one of the two roots is active.
		bool bossCheck = Cache.mst.eventMissionAreaData [eventId] [mMapData.areaId].isHideArea;

		UtilComponent.SetActive (objBossMissionRoot, bossCheck);
		UtilComponent.SetActive (objMissionRoot, ! bossCheck);

		dataViewList = new List<AreaMissionEventMissionListDataView> ();

		// ボスの判定
		if (bossCheck) 
		{
			// mContentDataは単体の為最初の[0]を取る
			UserEventAreaMissionContentData uContentData = apiData.userContentDataDict [mMapData.areaId] [mMapData.mapId] [mContentList [0].missionId];

			// Only mContentList[0] is used, so the list must have at least one entry.
			bossDataView.Init (eventId, uContentData, apiData, endAction);
		} 
		else 
		{
			CreateMissionListData ();
		}

	}

	/// <summary>
	/// ミッションの数だけ回す
	/// </summary>
	void CreateMissionListData()
	{
		foreach (MstEventMissionContentData mContent in mContentList)
		{
			// mapIdが同じじゃなければ弾く
			if (mContent.mapId != mMapData.mapId)
			{
				continue;
			}

			// 複製
			GameObject listObj = UtilComponent.CopyGameObject(missionListBase.gameObject, tblList.transform, true, null);

			// Each clone is placed under tblList, which CreatePosition then repositions.
			AreaMissionEventMissionListDataView dataView = listObj.GetComponent<AreaMissionEventMissionListDataView>();

			UserEventAreaMissionContentData uContentData = apiData.userContentDataDict [mMapData.areaId] [mMapData.mapId] [mContent.missionId];

			// 初期化
			dataView.Init (eventId, uContentData, apiData, endAction);

			dataViewList.Add (dataView);
		}
	}


	/// <summary>
	/// コンテンツ用　DataViewの描画ポジションの調整
	/// </summary>
	/// <returns>The position.</returns>
	IEnumerator CreatePosition()
	{
		// Waits a frame so the cloned views have run their Init before their reward frames are
		// measured.
		yield return null;

		// 報酬枠調整
		foreach (AreaMissionEventMissionListDataView listDataView in dataViewList)
		{
			listDataView.SetRewardPosition ();
		}

		// Waits of 0.1 seconds let reward positions settle before the table, and the table before
		// the scroll view.
		yield return new WaitForSeconds(0.1f);

		// 描画領域の調整
		tblList.Reposition ();

		yield return new WaitForSeconds(0.1f);

		// ScrollViewの位置調整
		scrollView.ResetPosition ();

		yield return null;

		// Calls the base animation directly, because this class's own ViewModalAnimation does
		// nothing.
		base.ViewModalAnimation ();
	}


	#endregion
}
