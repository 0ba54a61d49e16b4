/*
 * Builds the reward block for one map: the map's clear rewards when it has any, then one
 * MissionEventContentGiftView per mission content, all under one table. RepositionGiftCoroutin
 * lays out each content grid first, waits a frame, then lays out the table, so the table sees the
 * grids' final sizes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MissionEventMapGiftView : BaseDataView {

	[Header("マップ報酬")]
	[SerializeField]
	private UILabel lblMapName;
	[SerializeField]
	private GameObject objMapGift;
	[SerializeField]
	private UITable tableGiftRoot;

	/// <summary>
	/// Keeps the content views so their grids can be repositioned later.
	/// </summary>
	private List<MissionEventContentGiftView> giftViewList = new List<MissionEventContentGiftView>();

	public void InitMapGift(UserEventMissionMapData userMapData){

		if(userMapData.mMapData.clearReward.Count > 0){
			var mapName = userMapData.mMapData.GetMapName(string.Empty);
			UtilComponent.SetLabel(lblMapName, mapName);

			UtilComponent.SetActive(objMapGift, true);

			for(int i = 0; i < userMapData.mMapData.clearReward.Count; i ++){
				// Map rewards count as collected when the map status is CLEAR or COMPLETE.
				var isClear = userMapData.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.CLEAR || userMapData.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.COMPLETE;
				var giftDataView = PrefabBehaviour.Load<MissionEventGiftDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_REWARD_DATA_VIEW, tableGiftRoot.transform);
				giftDataView.InitEventGift(isClear, userMapData.mMapData.clearReward[i]);
				giftDataView.ViewWillApper(null);
				UtilComponent.ReParentTransform(giftDataView.transform, tableGiftRoot.transform);
			}
		}else {
			// With no map rewards, the map header block is hidden, but the content rows below are
			// still built.
			UtilComponent.SetActive(objMapGift, false);
		}
		foreach(var mContentData in userMapData.userMissionContentData) {
			var giftViewContent = PrefabBehaviour.Load<MissionEventContentGiftView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_CONTENT_GIFT_VIEW, tableGiftRoot.transform);
			giftViewContent.InitContentGift(mContentData.Value, userMapData.mMapData.GetMapName(string.Empty));
			giftViewContent.ViewWillApper(null);
			UtilComponent.ReParentTransform(giftViewContent.transform, tableGiftRoot.transform);
			giftViewList.Add(giftViewContent);

		}
	}

	public IEnumerator RepositionGiftCoroutin(){
		for(var i = 0; i < giftViewList.Count; i++){
			giftViewList[i].RepositionGrid();
		}
		yield return null;
		tableGiftRoot.Reposition();
	}

}
