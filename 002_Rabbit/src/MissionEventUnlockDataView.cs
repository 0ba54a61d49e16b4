/*
 * Shows one event mission row. Init fills the unlock details, names and reward items and sets the
 * clear, not-clear and selected markers from the user's mission entry. It also stores the live and
 * consume callbacks, which TapLive and TapConsume call with this view. SetMissionDetail switches
 * between the event-item layout and the live layout, and GetClearText builds the progress text for
 * each mission type. Many fields used here, such as lblMissionName, rewardBase and objClearItem,
 * are inherited from EventUnlockDataView.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class MissionEventUnlockDataView : EventUnlockDataView {

	public string strFormatMultiDifficulty;
	/// <summary>
	/// Color markup that wraps the held item count while it is below the required count.
	/// </summary>
	public string formatNotClear = "[FF0000]{0}[-]";
	public UITable tbComment;
	public UILabel lblComment;
	public UILabel lblClearCount;

	public GameObject objOnceMission;
	public GameObject objTotalMission;

	public GameObject objLiveButton;
	public GameObject objItemButton;
	// 詳細ボタン(ない場合はnull)
	public ButtonComponent detailButtonComponent;

	public UILabel lblTitleReward;
	public UILabel lblBtnChallenge;
	public UILabel lblBtnRelease;

	public GameImageView imageViewEventItem;

	public MstEventMissionContentData mContentData { private set; get; }

	public int index { get; private set; }

	/// <summary>
	/// Both callbacks are stored without checks and called directly by TapLive and TapConsume, so
	/// they must be non-null before a tap.
	/// </summary>
	public void Init(UserEventMissionContentData uContentData, System.Action<BaseDataView> liveAction, System.Action<BaseDataView> consumeAction) {
		this.mContentData = uContentData.mContentData;
		this.index = index;

		this.liveAction = liveAction;
		this.consumeAction = consumeAction;

		//解除条件の表示
		EventUnlockApiData unlockData = null;
		// Only the user's first entry (its progress) is used. An empty dictionary passes null to
		// SetMissionDetail, which reads it without a check.
		foreach(KeyValuePair<int, EventUnlockApiData> pair in uContentData.missionContentData) {
			unlockData = pair.Value;
			break;
		}
		SetMissionDetail(unlockData);

		UtilComponent.SetLabel(lblMissionName, mContentData.GetMissionName(string.Empty));
		UtilComponent.SetLabel(lblMissionContent, mContentData.missionText);

		//報酬の作成
		if(rewardBase != null){
			// Each reward cell is a copy of rewardBase under tbRewardItem and must carry an
			// ItemInfoDataView. Every Init call adds another set of cells.
			foreach(var item in mContentData.reward){
				var rewardObject = UtilComponent.CopyGameObject(rewardBase, tbRewardItem.transform);
				var dataView = rewardObject.GetComponent<ItemInfoDataView>();
				dataView.SetItemLabel(item, 0);
			}
		}

		// NONE and INTERRUPT share the not-cleared display, and ACTIVE adds the selected marker.
		// Other statuses leave the markers unchanged.
		switch(uContentData.missionStatus){
		case APP_DEFINE.EVENT.MISSION_STATUS.NONE: //以下
		case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
			UtilComponent.SetActive(objClearItem, false);
			UtilComponent.SetActive(objNotClearItem, true);
			UtilComponent.SetActive(objSelectItem, false);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
			UtilComponent.SetActive(objClearItem, true);
			UtilComponent.SetActive(objNotClearItem, false);
			UtilComponent.SetActive(objSelectItem, false);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
			UtilComponent.SetActive(objClearItem, false);
			UtilComponent.SetActive(objNotClearItem, true);
			UtilComponent.SetActive(objSelectItem, true);
			break;
		}

		// While the event's isOpenDate is false, unfinished missions get the shadow and no mission
		// shows as selected, overriding the switch above.
		if(!Cache.mst.mstEventData[mContentData.eventId].isOpenDate){
			if(uContentData.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR){
				UtilComponent.SetActive(objShadow, true);
			}
			UtilComponent.SetActive(objSelectItem, false);
		}
	}

	private void SetMissionDetail(EventUnlockApiData unlockData) {

		// Event-item missions show the item button and image and hide the live button, difficulty
		// and once/total markers. Other missions show the once or total marker according to
		// isIncrement.
		UtilComponent.SetLabel(lblComment, unlockData.formtatUnlockMessage);
		UtilComponent.SetLabel(lblClearCount, GetClearText(unlockData));
		bool isEventItem = unlockData.missionType == APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM;
		UtilComponent.SetActive(objLiveButton, !isEventItem);
		UtilComponent.SetActive(lblStageDifficult, !isEventItem);
		UtilComponent.SetActive(objItemButton, isEventItem);
		UtilComponent.SetActive(imageViewEventItem, isEventItem);

		if(isEventItem) {
			UtilComponent.SetActive(objOnceMission, false);
			UtilComponent.SetActive(objTotalMission, false);

			UtilComponent.SetLabel(lblStageName, MESSAGE_DEFINE.EVENT.EVENT_ITEM);

			imageViewEventItem.LoadImageName(unlockData.eventItemData.imageUrl);

		} else {
			UtilComponent.SetActive(objOnceMission, !unlockData.isIncrement);
			UtilComponent.SetActive(objTotalMission, unlockData.isIncrement);

			var stageName = string.Empty;
			var difficult = string.Empty;
			// stageIds needs at least one entry, and only the first is read.
			if (mContentData.stageIds[0] == -1) {
				//特定のステージ番号を持ってない場合はイベント全稼働
				stageName = MESSAGE_DEFINE.EVENT.EVENT_LIVE;
				difficult = MESSAGE_DEFINE.EVENT.MISSION_NONE_DIFFICULTY;
			} else {
				// The first stage supplies the group name, unless several songs count, and the
				// difficulty label, which also names the background sprite through
				// strDifficultBgName.
				var stageData = Cache.mst.GetMstEventStageDataOne(mContentData.stageIds[0]);
				if(mContentData.isMultipleMusic) {
					stageName = MESSAGE_DEFINE.EVENT.EVENT_LIVE;
				}else{
					stageName = Cache.mst.eventStageGroup[stageData.stage_group_id].stageName;
				}
				// difficulty_label is parsed into the DIFFICULTY enum to index DEFFICULTY_NAME.
				// Multi-difficulty missions append a suffix.
				difficult = APP_DEFINE.LIVE.DEFFICULTY_NAME[UtilComponent.ConvertEnumVaule<APP_DEFINE.LIVE.DIFFICULTY>(stageData.difficulty_label)];

				if(mContentData.isMultipleDifficulty){
					difficult += MESSAGE_DEFINE.EVENT.MISSION_MULTI_DIFFICULTY_EOW;
				}

				UtilComponent.SetSprite(spDifficultBG, string.Format(strDifficultBgName, stageData.difficulty_label));
			}

			UtilComponent.SetLabel(lblStageName, stageName);
			UtilComponent.SetLabel(lblStageDifficult, difficult);

		}


	}

	/// <summary>
	/// Count types show progress against the target. GRADE and MISS show "-" when progressScore is
	/// -1, MOVIE and STORY use a fixed target of 1, and any other type returns an empty string.
	/// </summary>
	private string GetClearText(EventUnlockApiData unlockData) {

		var clearText = string.Empty;

		switch(unlockData.missionType) {
		case APP_DEFINE.EVENT.MISSION_TYPE.COMBO:
		case APP_DEFINE.EVENT.MISSION_TYPE.PERFECT:
		case APP_DEFINE.EVENT.MISSION_TYPE.CLEAR:
			clearText = string.Format(APP_DEFINE.EVENT.CLEAR_COUNT, unlockData.progressScore, unlockData.clearScore);
			break;
		case APP_DEFINE.EVENT.MISSION_TYPE.SCORE:
			clearText = string.Format(APP_DEFINE.EVENT.CLEAR_SCORE_COUNT, unlockData.progressScore, unlockData.clearScore);
			break;
		case APP_DEFINE.EVENT.MISSION_TYPE.GRADE:
			if(unlockData.progressScore == -1){
				clearText = string.Format(APP_DEFINE.EVENT.CLEAR_GRADE, "-");
			}else {
				clearText = string.Format(APP_DEFINE.EVENT.CLEAR_GRADE, unlockData.progressRank);
			}
			
			break;
		case APP_DEFINE.EVENT.MISSION_TYPE.MISS:
			if(unlockData.progressScore == -1){
				clearText = string.Format(APP_DEFINE.EVENT.CLEAR_MISS, "-");
			}else {
				clearText = string.Format(APP_DEFINE.EVENT.CLEAR_MISS, unlockData.progressScore);
			}
			break;
		case APP_DEFINE.EVENT.MISSION_TYPE.MOVIE:
		case APP_DEFINE.EVENT.MISSION_TYPE.STORY:
			clearText = string.Format(APP_DEFINE.EVENT.CLEAR_COUNT, unlockData.progressScore, 1);
			break;
		case APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM: {
				var id = unlockData.eventItemData.itemId;
				// An item not held counts as 0. For example, 2 held of 5 required shows 2 wrapped
				// in formatNotClear against 5, while 5 or more shows plainly.
				var itemCount = Cache.user.eventItemHaving.ContainsKey(id) ? Cache.user.eventItemHaving[id].itemCount : 0;
				clearText = string.Format(APP_DEFINE.EVENT.CLEAR_COUNT, (itemCount >= unlockData.clearScore ? itemCount.ToString() : string.Format(formatNotClear, itemCount)), unlockData.clearScore); 
			}
			break;
		}

		return clearText;
	}

	private System.Action<BaseDataView> liveAction;
	private System.Action<BaseDataView> consumeAction;

	/// <summary>
	/// Plays the done sound, then passes this view to the callback given to Init.
	/// </summary>
	public void TapLive() {
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		liveAction(this);
	}

	public void TapConsume() {
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		consumeAction(this);
	}
}
