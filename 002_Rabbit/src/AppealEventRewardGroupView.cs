/*
 * Rebuilds one mission's reward list under the parent object. It clears the old children and shows
 * the no-reward object when the list is empty. Otherwise it loads one reward view per entry, grows
 * the background to fit, and repositions the parent one frame later.
 */
using System.Collections.Generic;
using UnityEngine;


public class AppealEventRewardGroupView : EventGiftRankingGroupDataView {

	//ミッション台紙名
	public UILabel _lblMissionName;
	public GameObject _objNotReward;

	public void CreateRewardData(List<AppealEventRewardApiData> itemDataList, bool isClear, string missionName){
		UtilComponent.SetLabel( _lblMissionName, missionName );
		// Old rows are destroyed first, so calling this again does not stack duplicate rewards.
		UtilComponent.DestroyChildren( this.parent.gameObject );
		bool isNotReward = 0 == itemDataList.Count;
		UtilComponent.SetActive( _objNotReward, isNotReward );
		if( isNotReward ) return;
		foreach( var itemData in itemDataList){
			var rewardView = PrefabBehaviour.Load<AppealEventRewardView>(PREFAB_PATH.PARTS.EVENT.APPEA_EVENT_REWARD_VIEW, this.parent.transform);
			rewardView.SetRewardLabel( itemData, isClear );
			rewardView.ViewWillApper();
		}

		// One reward gives height 85 and each extra row adds 50, e.g. 3 rewards give 85 + 2 × 50 =
		// 185.
		this.spBackground.height = 85 + ( itemDataList.Count - 1 )* 50 ;

		CallbackWaitForFrame( RepositionParent , 1 );
	}
}
