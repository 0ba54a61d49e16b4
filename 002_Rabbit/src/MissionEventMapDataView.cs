/*
 * Builds the mission event map. Init stores the event ID, walks the master map data for that event
 * in dictionary order, gives each map a status, and hands it to the map chip at the same position.
 * StartAnimation then triggers every chip's clear animation and waits until no chip is busy. If
 * all maps are cleared, it plays the all-clear animation and shows a reward modal. isProcess stays
 * true while this sequence runs or while any chip is busy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionEventMapDataView : BaseDataView
{
	/// <summary>
	/// イベントID
	/// </summary>
	protected int eventId;

	/// <summary>
	/// マップチップリスト
	/// </summary>
	public List<MissionEventMapChipDataView> mapChipItemList;

	/// <summary>
	/// 全Mapクリアアニメーション
	/// </summary>
	public MissionEventStageCompleteAnimController allMapClearAnimCtrl;

	/// <summary>
	/// ミッションマップデータ
	/// </summary>
	protected IDictionary<int, MstEventMissionMapData > missionMapDatas;

	/// <summary>
	/// アニメーション再生中フラグ
	/// </summary>
	private bool isPlayAnimation;

	/// <summary>
	/// 処理中フラグ
	/// </summary>
	public override bool isProcess {
		get {
			if ( base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess ) { return true; }
			// Also reports busy when any chip is busy, even outside StartAnimation.
			if ( isPlayAnimation || CheckPlayAnimation() ) { return true; }
			return false;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="eventId"></param>
	public void Init( int eventId )
	{
		this.eventId = eventId;
		CreateMapChipDatas();
	}

	/// <summary>
	/// マップ表示用のデータ作成
	/// </summary>
	private void CreateMapChipDatas()
	{
		missionMapDatas = Cache.mst.eventMissionMapData [eventId];
		int count = 0;

		MissionEventData eventData = MissionEventData.instance;
		// count is the enumeration position, so chips are matched to maps by the order of
		// missionMapDatas.Values, not by map number.
		foreach (MstEventMissionMapData mapData in missionMapDatas.Values) {
			var missionMapData = new UserEventMissionMapData (mapData);
			// Status priority is cleared, then closed by date, then not selectable, then the
			// active map while the event is open, else UNACTIVE. For example, a cleared map that
			// is also the active map becomes CLEAR.
			if (missionMapData.isClear) {
				missionMapData.mapStatus = APP_DEFINE.EVENT.MAP_STATUS.CLEAR;
			} else if (missionMapData.isCloseDate) {
				missionMapData.mapStatus = APP_DEFINE.EVENT.MAP_STATUS.NOTOPEN;
			} else if (missionMapData.isNotSelect) {
				missionMapData.mapStatus = APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT;
			} else if (missionMapData.mapId == MissionEventData.instance.activeMapId && Cache.mst.mstEventData[eventId].isOpenDate) {
				missionMapData.mapStatus = APP_DEFINE.EVENT.MAP_STATUS.ACTIVE;
			} else {
				missionMapData.mapStatus = APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE;
			}

			InitMapChip (missionMapData, count);
			count++;
		}
	}

	/// <summary>
	/// マップチップレイヤーの初期化
	/// </summary>
	/// <param name="missionMapData">ミッションマップデータ</param>
	/// <param name="index">マップチップのインデックス</param>
	private void InitMapChip ( UserEventMissionMapData missionMapData, int index )
	{
		// Maps beyond the number of chips in mapChipItemList get no chip and are skipped.
		if ( mapChipItemList.Count <= 0 || mapChipItemList.Count <= index ) { return; }
		mapChipItemList [index].Init (missionMapData);
		mapChipItemList [index].ViewWillApper (null);
	}

	/// <summary>
	/// アニメーション再生を開始
	/// </summary>
	public void StartAnimation()
	{
		StartCoroutine( StratAnimation() );
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	/// <returns></returns>
	private IEnumerator StratAnimation()
	{
		// Waits one frame before the chips start their animations.
		isPlayAnimation = true;
		yield return null;

		yield return StartCoroutine( CheckClearAnimation() );

		isPlayAnimation = false;
	}

	/// <summary>
	/// クリアアニメーションをチェック
	/// </summary>
	/// <returns></returns>
	private IEnumerator CheckClearAnimation()
	{
		if( !MissionEventData.instance.isAllMapClear && mapChipItemList.Count == 0 ){ yield break;}

		// Every chip receives PlayAnimation, but only the chip matching clearMapId actually
		// animates.
		for (int i = 0; i < mapChipItemList.Count; i++) {
			mapChipItemList [i].PlayAnimation ();
		}

		// Waits until every chip's isProcess is false, which also covers network access and asset
		// loading.
		while(CheckPlayAnimation()) {
			yield return null;
		}

		if(MissionEventData.instance.isAllMapClear) {
			ModalController modalPrefab = null;
			string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId);
			// The reward modal prefab is requested here and its ModalController is stored by the
			// callback; the coroutine yields one frame and goes on to the all-clear animation.
			AppMgrs.assettBndle.LoadPrefab(
				bundleName,
				APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MISSION_GET_REWARD_MODAL,
				(prefab) => {
					modalPrefab = prefab.GetComponent<ModalController>();
				}, 
				true,
				APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			yield return null;

			// The item shown is the first entry of the event's all-clear reward list.
			ItemApiData getItemData = Cache.mst.eventMissionData[eventId].allClearReward[0];

			SetActive( allMapClearAnimCtrl, true );
			allMapClearAnimCtrl.Init( getItemData, null );

			while (allMapClearAnimCtrl.isAction) {
				yield return null;
			}

			var modalDispOpt = new EventMissionGetItemModalDisplayOption (getItemData, false);
			// The OK button clears isPlayAnimation, which releases the wait loop below and lets
			// the sequence finish.
			modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption( MESSAGE_DEFINE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (_dispOpt) => {
				isPlayAnimation = false;
			});
			AppMgrs.scene.ShowModalWithPrefab( modalDispOpt, modalPrefab, false );

			while (isPlayAnimation) yield return null;

			// Clearing the all-clear flag keeps this sequence from running again.
			MissionEventData.instance.SetAllMapClearFlg (false);

			SetActive( allMapClearAnimCtrl, false );
		}

		yield return null;
	}

	/// <summary>
	/// アニメーション再生チェックをします
	/// </summary>
	/// <returns></returns>
	private bool CheckPlayAnimation()
	{
		// True if any chip is busy; an empty list gives false.
		for( int i = 0; i < mapChipItemList.Count; i++){
			if( mapChipItemList[i].isProcess ){ return true;}
		}

		return false;
	}
}
