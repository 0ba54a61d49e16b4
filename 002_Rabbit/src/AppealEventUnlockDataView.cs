/*
 * Populates an event mission card from user content data. It sets the mission name and, for
 * non-story missions, the stage name and difficulty. It adds one detail row per user mission entry
 * and one reward cell per master reward. A single action button is chosen from the first mission
 * type. Clear, select and shadow overlays are set from mission status and whether the event is in
 * its open period.
 */
using System.Collections.Generic;
using UnityEngine;
using static APP_DEFINE;

public class AppealEventUnlockDataView : EventUnlockDataView {

	/// <summary>
	/// Set by Init and kept so other code can read the master data of the shown mission.
	/// </summary>
	public MstEventAppealContentData _mstContentData { get; private set; }

	[SerializeField] GameObject liveButton;
	[SerializeField] GameObject storyButton;
	[SerializeField] GameObject movieButton;
	/// <summary>
	/// Appended to the difficulty name only when the mission lists more than one stage id.
	/// </summary>
	[SerializeField] string strFormatMultiDifficulty = "以上";

	public void Init(UserEventAppealContentData userContetnData) {
		_mstContentData = userContetnData._mstContentData;

		UtilComponent.SetLabel(this.lblMissionName, this._mstContentData.GetMissionName(string.Empty));

		if (!this._mstContentData.isStoryMission) {
			// With no stage ids the stage name and difficulty labels are left untouched.
			if (this._mstContentData.stageIds.Count > 0) {
				MstEventStageData mEventStageData = Cache.mst.GetMstEventStageDataOne(this._mstContentData.stageIds[0]);
				if (mEventStageData != null) {
					UtilComponent.SetLabel(this.lblStageName, Cache.mst.eventStageGroup[mEventStageData.stage_group_id].stageName);
					// The difficulty label string is converted to the DIFFICULTY enum to index the
					// name table. With a single stage no suffix is added.
					UtilComponent.SetLabel(this.lblStageDifficult, LIVE.DEFFICULTY_NAME[UtilComponent.ConvertEnumVaule<LIVE.DIFFICULTY>(mEventStageData.difficulty_label)]
						+ (this._mstContentData.stageIds.Count <= 1 ? string.Empty : this.strFormatMultiDifficulty));
					UtilComponent.SetSprite(this.spDifficultBG, string.Format(this.strDifficultBgName, mEventStageData.difficulty_label));
				} else {
					// Stage master data was not found, so generic event-live and no-difficulty
					// texts are shown instead.
					UtilComponent.SetLabel(this.lblStageName, MESSAGE_DEFINE.EVENT.EVENT_LIVE);
					UtilComponent.SetLabel(this.lblStageDifficult, MESSAGE_DEFINE.EVENT.MISSION_NONE_DIFFICULTY);
				}
			}
		} else {
			UtilComponent.SetActive(this.lblStageName, false);
			UtilComponent.SetActive(this.lblStageDifficult, false);
			UtilComponent.SetActive(this.spDifficultBG, false);
		}

		UtilComponent.SetLabel(this.lblMissionContent, this._mstContentData.missionText);

		// Each entry copies contentDataViewBase into gridDetail, so the rows follow the
		// dictionary's enumeration order.
		foreach (KeyValuePair<int, EventUnlockApiData> item in userContetnData._missionContentData) {
			EventUnlockApiData appealUnlockApiData = item.Value;

			GameObject contentObject = UtilComponent.CopyGameObject(this.contentDataViewBase.gameObject, this.gridDetail.transform);
			EventUnlockDetailView unlockDetailView = contentObject.GetComponent<EventUnlockDetailView>();
			unlockDetailView.Init(appealUnlockApiData);
			unlockDetailView.ViewWillApper();
		}

		if (this.rewardBase != null) {
			// Reward cells are built with the default isGet of false, so no got icon appears on
			// this card.
			foreach (AppealEventRewardApiData rewardApiData in this._mstContentData.reward) {
				GameObject contentObject = UtilComponent.CopyGameObject(this.rewardBase, this.tbRewardItem.gameObject.transform);
				AppealEventRewardView appealRewardView = contentObject.GetComponent<AppealEventRewardView>();
				appealRewardView.SetRewardLabel(rewardApiData);
			}
		}

		// CLEAR is the fallback, so an empty missionContent falls through to the live button.
		APP_DEFINE.EVENT.MISSION_TYPE missionType = APP_DEFINE.EVENT.MISSION_TYPE.CLEAR;
		foreach (KeyValuePair<int, EventUnlockApiData> item in this._mstContentData.missionContent) {
			missionType = item.Value.missionType;
			break; //全て同じ
		}

		// All three buttons are hidden first so that exactly one is switched on by the switch
		// below.
		UtilComponent.SetActive(liveButton, false);
		UtilComponent.SetActive(storyButton, false);
		UtilComponent.SetActive(movieButton, false);
		switch (missionType) {
			case EVENT.MISSION_TYPE.STORY:
				UtilComponent.SetActive(storyButton, true);
				break;
			case EVENT.MISSION_TYPE.MOVIE:
				UtilComponent.SetActive(movieButton, true);
				break;
			default:
				UtilComponent.SetActive(liveButton, true);
				break;
		}

		// Any status not listed here leaves the three overlay objects as they were.
		switch (userContetnData._missionStatus) {
			case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
			case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
				UtilComponent.SetActive(this.objClearItem, false);
				UtilComponent.SetActive(this.objNotClearItem, true);
				UtilComponent.SetActive(this.objSelectItem, false);
				break;
			case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
				//ストーリー解禁はクリア表示をしない
				if (this._mstContentData.isStoryMission) {
					UtilComponent.SetActive(this.objClearItem, false);
					UtilComponent.SetActive(this.objNotClearItem, true);
				}
				else {
					UtilComponent.SetActive(this.objClearItem, true);
					UtilComponent.SetActive(this.objNotClearItem, false);
				}
				UtilComponent.SetActive(this.objSelectItem, false);
				break;
			case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
				UtilComponent.SetActive(this.objClearItem, false);
				UtilComponent.SetActive(this.objNotClearItem, true);
				UtilComponent.SetActive(this.objSelectItem, true);
				break;
		}

		// Outside the open period, an uncleared non-story mission gets a shadow, and selection is
		// hidden for every mission. The shadow is only ever switched on here, never off.
		bool isOpenDate = Cache.mst.mstEventData[this._mstContentData.eventId].isOpenDate;
		if (!isOpenDate) {
			if ((userContetnData._missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) && (!this._mstContentData.isStoryMission)) {
				UtilComponent.SetActive(this.objShadow, true);
			}
			UtilComponent.SetActive(this.objSelectItem, false);
		}
	}
}
