/*
 * Builds the reward row for one mission. The label joins the map name and the mission name with
 * two spaces, and one gift cell per reward is loaded under the grid, stamped as cleared when the
 * mission status is CLEAR.
 */
using UnityEngine;

public class MissionEventContentGiftView : BaseDataView {
	private const string CONTENT_NAME_FORMAT = "{0}  {1}";
	[SerializeField]
	private UIGrid gridGiftRoot;
	[SerializeField]
	private UILabel lblContentName;

	public void InitContentGift(UserEventMissionContentData userContentData, string mapName){
		var contentName = string.Format(CONTENT_NAME_FORMAT, mapName, userContentData.mContentData.GetMissionName(string.Empty));
		UtilComponent.SetLabel(lblContentName, contentName);
		for(int i = 0; i < userContentData.mContentData.reward.Count ; i ++) {
			var isClear = userContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
			var giftDataView = PrefabBehaviour.Load<MissionEventGiftDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_REWARD_DATA_VIEW, gridGiftRoot.transform);
			giftDataView.InitEventGift(isClear, userContentData.mContentData.reward[i]);
			giftDataView.ViewWillApper(null);
			UtilComponent.ReParentTransform(giftDataView.transform, gridGiftRoot.transform);
		}
	}

	/// <summary>
	/// MissionEventMapGiftView.RepositionGiftCoroutin calls this before its outer table lays out.
	/// </summary>
	public void RepositionGrid(){
		gridGiftRoot.Reposition();
	}
}
