/*
 * Fills a reward group: the optional map and mission names from the content master data, then a
 * rebuilt item list under parent with the got icon set from isClear. It then sizes the background
 * and repositions the parent a frame later.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionRewardGroupDataView : EventGiftRankingGroupDataView {

	public UILabel lblMapTitle;
	public UILabel lblMapName;
	public UILabel lblMissionTitle;
	public UILabel lblMissionName;

	public	void CreateRewardData(List<ItemApiData> itemDataList, bool isClear, MstEventMissionContentData mContentData = null) {
		if(mContentData != null) {
			UtilComponent.SetLabel(lblMapName, Cache.mst.eventMissionMapData[mContentData.eventId][mContentData.mapId].mapName);
			UtilComponent.SetLabel(lblMissionName, mContentData.missionName);
		}


		// Old children are destroyed first, so repeated calls don't stack items.
		UtilComponent.DestroyChildren(parent.gameObject);

		// One cell per item. The background grows by 50 for each item after the first; for
		// example, 3 items give 85 + 2 × 50 = 185.
		foreach(var itemData in itemDataList) {
			var rewardItemDataView = PrefabBehaviour.Load<MissionRewardGroupItemDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_REWARD_GROUP_ITEM_DATA_VIEW, parent.transform, "data");
			rewardItemDataView.SetItemLabel((APP_DEFINE.DROP_TYPE)itemData.itemType, itemData.itemId, itemData.itemQuantity, 0);
			rewardItemDataView.SetGetIcon(isClear);
			rewardItemDataView.ViewWillApper(null);
		}

		//表示数を元に背景用のスプライトの高さを決める
		spBackground.height = 85 + ((itemDataList.Count -1) * 50);  
		//親のレイアウトがUpdateより後に走るのでここで呼ぶ
		CallbackWaitForFrame(RepositionParent, 1);
	}
}
