/*
 * Lists the missions of one map from the user's content data, as cloned MissionEventUnlockDataView
 * rows with a select button and an optional detail button. The title joins the master area name
 * and map name, and the release button shows only while a selected mission is not cleared.
 * Selecting a row, here or in the detail modal, goes through AddEndAction. That method asks for
 * confirmation before switching from an existing selection to a different uncleared mission,
 * closes all modals and reports the mission id. The opening animation waits until every row has
 * repositioned and the table and scroll view are laid out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// ミッション情報一覧モーダル
/// </summary>
public class MissionEventMissionCheckModalController : ModalController {

	public UIScrollView scrollView;

	public UITable tblList;

	/// <summary> 情報View元 </summary>
	public MissionEventUnlockDataView missionDataViewBase;

	/// <summary> ミッション解除ボタンObjectj </summary>
	public GameObject objReleaseMissionButton;

	/// <summary> エリア名 </summary>
	public string strFormatAreaName = "{0}";

	/// <summary> マップ名 </summary>
	public string strFormatMapName = "{0}";

	/// <summary> モーダルのタイトル </summary>
	public string strModalTitleFomat = "{0} {1}";

	/// <summary> ミッション変更メッセージ </summary>
	[Multiline]
	public string strFormatMissionChange = "挑戦中のミッションがありますが切り替えますか？";

	// ================================================ //
	MissionEventMissionCheckModalDislpayOption targetDispOpt;

	/// <summary>
	/// User mission data keyed by mission id; both OnPushMissionDetail and AddEndAction index it
	/// with a content's missionId.
	/// </summary>
	IDictionary<int, UserEventMissionContentData> uContentDatas;

	UserEventMissionMapData uMapData;

	/// <summary> 報酬データViewのリスト </summary>
	List<MissionEventUnlockDataView> dataViewList = new List<MissionEventUnlockDataView>();

	/// <summary>
	/// Receives the chosen mission id; it is skipped when null.
	/// </summary>
	Action<int> addEndAction;
	Action releaseEndAction;


	protected override void ViewActionPrep ()
	{
		targetDispOpt = modalDispOpt as MissionEventMissionCheckModalDislpayOption;

		uContentDatas = targetDispOpt.uContentDatas;
		uMapData = targetDispOpt.uMapData;

		addEndAction = targetDispOpt.addEndAction;
		releaseEndAction = targetDispOpt.releaseEndAction;

		// モーダルのタイトル設定.
		string areaName = Cache.mst.eventMissionAreaData[uMapData.mMapData.eventId][uMapData.mMapData.areaId].GetAreaName(strFormatAreaName);
		string mapName = uMapData.mMapData.GetMapName(strFormatMapName);
		UtilComponent.SetLabel (lblTitle, string.Format (strModalTitleFomat, areaName, mapName));

		// ミッション
		UtilComponent.SetActive (objReleaseMissionButton, false);
		// The button was hidden just before; the first selected, uncleared mission shows it and
		// ends the loop.
		foreach (KeyValuePair<int, UserEventMissionContentData> vp in uContentDatas) 
		{
			if (vp.Value.isSelect == true) 
			{
				if (vp.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) 
				{
					UtilComponent.SetActive (objReleaseMissionButton, vp.Value.isSelect);
					break;
				}
			}
		}

		CreateMissionListData ();

		ViewPreped();
	}

	protected override void ViewActionWillApper ()
	{
		StartCoroutine (CreatePosition ());

		base.ViewActionWillApper ();
	}

	// 開く表現なしの為オーバーライド.
	public override void ViewModalAnimation () {}


	/// <summary>
	/// ミッションの数だけ回す
	/// </summary>
	void CreateMissionListData()
	{
		foreach ( KeyValuePair<int, UserEventMissionContentData> vp in uContentDatas ) 
		{
			UserEventMissionContentData uContent = vp.Value;

			// 複製
			GameObject listObj = UtilComponent.CopyGameObject(missionDataViewBase.gameObject, tblList.transform, true, null);
			MissionEventUnlockDataView dataView = listObj.GetComponent<MissionEventUnlockDataView>();
			// SelectMission goes to both Init and the select button, so either path reports the
			// row.
			dataView.Init(uContent, SelectMission, null);

			// 決定ボタン
			dataView.InitBtn(dataView.buttonComponent, SelectMission);
			// 詳細ボタン
			if (dataView.detailButtonComponent != null)
			{
				// The detail button is optional on the row prefab.
				dataView.InitBtn(dataView.detailButtonComponent, OnPushMissionDetail);
			}

			dataView.ViewWillApper (null);
			dataViewList.Add(dataView);
		}

		// コピー元を非表示
		UtilComponent.SetActive (missionDataViewBase, false);
	}

	/// <summary>
	/// コンテンツ用　DataViewの描画ポジションの調整
	/// </summary>
	/// <returns>The position.</returns>
	IEnumerator CreatePosition()
	{
		// 背景枠調整
		foreach (MissionEventUnlockDataView dataView in dataViewList)
		{
			// Each row's Repositions finishes before the next starts, so the table is laid out
			// from final row sizes.
			yield return StartCoroutine(dataView.Repositions());
		}

		yield return null;

		tblList.Reposition ();

		yield return null;

		scrollView.ResetPosition ();

		yield return null;

		// Starts the base opening animation only now, since this class's override is empty.
		base.ViewModalAnimation ();
	}


	/// <summary>
	/// ミッションの変更
	/// </summary>
	/// <param name="baseDataView">Base data view.</param>
	void SelectMission(BaseDataView baseDataView)
	{
		// The cast holds because the callback is bound only to MissionEventUnlockDataView rows.
		MissionEventUnlockDataView dataView = baseDataView as MissionEventUnlockDataView;
		MstEventMissionContentData mContent = dataView.mContentData;

		AddEndAction (mContent.missionId);
	}

	/// <summary>
	/// ミッションの詳細画面
	/// </summary>
	/// <param name="baseDataView">Base data view.</param>
	void OnPushMissionDetail(BaseDataView baseDataView)
	{
		MissionEventUnlockDataView dataView = (baseDataView as MissionEventUnlockDataView);
		MstEventMissionContentData mContent = dataView.mContentData;

		// Passes AddEndAction rather than the raw callback, so a decision made in the detail modal
		// goes through the same confirmation check, and passes the release callback and the area
		// chip unchanged.
		MissionEventMissionDetailCheckModalDislpayOption dispOpt = new MissionEventMissionDetailCheckModalDislpayOption (uContentDatas[mContent.missionId], mContent.eventId, targetDispOpt.areaChip, AddEndAction, releaseEndAction);

		// The bundle name is formatted with the mission's event id.
		string bundleName = string.Format (APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, mContent.eventId);

		AppMgrs.scene.ShowModalWithPrefab ( 
			dispOpt,
			bundleName,
			APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MISSION_DETAIL_CHECK_MODAL,
			true,
			true
		);
	}

	/// <summary>
	/// ミッション決定を押した際の処理
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
	void AddEndAction( int missionId )
	{
		// Confirms only when the mission is not already selected, at least one mission is
		// selected, and the mission is not cleared. With selection {5}, tapping uncleared 7 asks
		// first; tapping 5, or a cleared 7, or tapping with no selection goes straight through.
		if (  ! targetDispOpt.selectMissionIds.Contains (missionId) 
			  && 1 <= targetDispOpt.selectMissionIds.Count 
			  && targetDispOpt.uContentDatas [missionId].missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR ) 
		{

			// A two-button standard modal showing strFormatMissionChange.
			ModalDisplayOption dispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD, false);
			dispOpt.option ["message"] = strFormatMissionChange;
			dispOpt.option [APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;

			dispOpt.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.NONE, (ModalDisplayOption modalDispOpt) => {

 				AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null); 
				// On DONE every modal closes, this list included, before the mission id is
				// reported.
				AppMgrs.scene.HideAllModal (null);

				if (addEndAction != null)
				{
					addEndAction (missionId);
				}
			});
			AppMgrs.scene.ShowModal (dispOpt, true , true);
		} 
		else 
		{
			// 一度Allで閉じる
			AppMgrs.scene.HideAllModal (null);

			// 呼びもとの処理
			if (addEndAction != null)
			{
				addEndAction (missionId);
			}
		}
	}


	/// <summary>
	/// ミッション解除
	/// </summary>
	public void OnReleaseMission()
	{
		// The modal closes only when a release callback exists.
		if (releaseEndAction != null) 
		{
			releaseEndAction ();

			// Callを閉じる
			HideModal (null, false);
		}
	}
}
