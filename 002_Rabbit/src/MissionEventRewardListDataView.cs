/*
 * Fills an area's reward list. The area clear rewards are cloned from a template cell into a grid,
 * the bonus block is moved by the added height, and one map gift view is built per map.
 * RepositionCoroutine then lays out from inner to outer, a frame apart: clear grid, each map, map
 * table, outer table, and finally it resets the scroll view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionEventRewardListDataView : BaseDataView {

	[SerializeField]
	private UIScrollView giftScroll;

	public MissionEventGiftDataView completeGiftDataView;
	public UIGrid giftCompleteRoot;
	public UITable tableGift;
	public UITable tableMapGiftRoot;

	public Transform clearRewardBonus;

	private List<MissionEventMapGiftView> mapViewList = new List<MissionEventMapGiftView>();

	public void InitMissionGiftList(UserEventMissionAreaData uAreaData){

		var clearRewardHight = 0.0f;
		var firstFlg = true;
		for(var i = 0; i < uAreaData.mAreaData.clearReward.Count; i++ ){
			var gift = Instantiate(completeGiftDataView);
			UtilComponent.ReParentTransform(gift.transform,giftCompleteRoot.transform);
			gift.ViewWillApper(null);
			gift.InitEventGift( uAreaData.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.CLEAR
				|| uAreaData.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.COMPLETE, uAreaData.mAreaData.clearReward[i]);

			// The first cell's height is not added; for example, three cells of height 60 raise
			// clearRewardBonus by 120.
			if(!firstFlg){
				clearRewardHight += gift.getDataViewHeight();
			}else{
				firstFlg = false;
			}
		}

		// The template stays in the scene but is hidden once its copies exist.
		UtilComponent.SetActive(completeGiftDataView, false);
		var pos = clearRewardBonus.transform.localPosition;
		pos.y += clearRewardHight;
		clearRewardBonus.transform.localPosition = pos;

		foreach(KeyValuePair<int, UserEventMissionMapData> userMap in uAreaData.uMapDataDict){
			var mapGift = PrefabBehaviour.Load<MissionEventMapGiftView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_MAP_GIFT_VIEW, tableMapGiftRoot.transform);
			mapGift.InitMapGift(userMap.Value);
			mapGift.ViewWillApper(null);
			mapViewList.Add(mapGift);
		}
	}

	public IEnumerator RepositionCoroutine(){
		giftCompleteRoot.Reposition();
		yield return null;

		for (int i = 0; i < mapViewList.Count; i++) { 
			// Each map's coroutine is awaited in turn before the map table is laid out.
			yield return StartCoroutine(mapViewList[i].RepositionGiftCoroutin());
		}
		yield return null;

		tableMapGiftRoot.Reposition();
		yield return null;

		tableGift.Reposition();

		yield return null;

		giftScroll.ResetPosition();

	}
}
