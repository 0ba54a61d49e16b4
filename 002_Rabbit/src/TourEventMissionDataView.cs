/*
 * Fills one tour-event mission card. It sets the name and text and shows stage details from the
 * mission's first stage id. It adds one detail row per unlock condition and one reward item per
 * reward, then sets the clear, not-clear and select markers from the mission status. When the
 * event's isOpenDate is false, the card gets a shadow unless the mission is cleared, and it never
 * shows the select marker. Fields such as lblMissionName and objShadow come from
 * EventUnlockDataView.
 */
using UnityEngine;
using System.Collections.Generic;


public class TourEventMissionDataView : EventUnlockDataView
{
    public MstEventTourMissionData mMissionData { get; private set; }

    public void Init(UserEventTourMissionData uMissionData)
    {
        mMissionData = uMissionData.mTourMissionData;

        UtilComponent.SetLabel(lblMissionName, mMissionData.missionName);
        // Only stageIds[0] is looked up; when it yields no stage data, the stage labels and the
        // jacket are left as they were.
        MstEventStageData mStageData = Cache.mst.GetMstEventStageDataOne(mMissionData.stageIds[0]);

        if (mStageData != null)
        {
            UtilComponent.SetLabel(lblStageName, Cache.mst.eventStageGroup[mStageData.stage_group_id].stageName);
            // The difficulty label is converted to the DIFFICULTY enum to index the name table,
            // and it is also used as is in the background sprite name format.
            UtilComponent.SetLabel(lblStageDifficult, APP_DEFINE.LIVE.DEFFICULTY_NAME[UtilComponent.ConvertEnumVaule<APP_DEFINE.LIVE.DIFFICULTY>(mStageData.difficulty_label)]);
            UtilComponent.SetLabel(lblLostHp, mStageData.lost_hp, false);
            UtilComponent.SetSprite(spDifficultBG, string.Format(strDifficultBgName, mStageData.difficulty_label));

            if (jacketImageView != null)
            {
                jacketImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.JACKET;
                jacketImageView.LoadJacketImage(Cache.mst.eventStageGroup[mStageData.stage_group_id].music_id);
            }
        }

        UtilComponent.SetLabel(lblMissionContent, mMissionData.missionText);

        if (contentDataViewBase != null && gridDetail != null)
        {
            // The view is reused for another area's mission: the rows of the one before go first.
            UtilComponent.DestroyChildren(gridDetail.gameObject);
            foreach (KeyValuePair<int, EventUnlockApiData> KV in uMissionData.missionContentData)
            {
                EventUnlockApiData uMission = KV.Value;
                // Each row is a copy of contentDataViewBase under the grid, set up from one
                // condition in the dictionary's order.
                GameObject gContent = UtilComponent.CopyGameObject(contentDataViewBase.gameObject, gridDetail.transform, true, null);
                EventUnlockDetailView detailView = gContent.GetComponent<EventUnlockDetailView>();
                detailView.Init(uMission);
                detailView.ViewWillApper(null);
            }
        }

        if (rewardBase != null && tbRewardItem != null)
        {
            // Old reward icons are removed before rewardBase is copied once per reward.
            UtilComponent.DestroyChildren(tbRewardItem.gameObject);
            foreach(ItemApiData itemData in mMissionData.reward)
            {
                GameObject itemGObj = UtilComponent.CopyGameObject(rewardBase, tbRewardItem.transform, true, null);
                ItemInfoDataView itemDataView = itemGObj.GetComponent<ItemInfoDataView>();
                itemDataView.SetItemLabel(itemData, 0);
            }
        }

        switch (uMissionData.missionStatus)
        {
            // Not cleared yet, and not the selected mission.
            case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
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

            // ACTIVE adds the select marker on top of the not-cleared state; unlisted statuses
            // leave all three markers unchanged.
            case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
                UtilComponent.SetActive(objClearItem, false);
                UtilComponent.SetActive(objNotClearItem, true);
                UtilComponent.SetActive(objSelectItem, true);
                break;
        }

        // Checked after the switch so that it overrides the select marker set there.
        if (!Cache.mst.mstEventData[uMissionData.mTourMissionData.eventId].isOpenDate)
        {
            // buttons are kept inactive
            if (uMissionData.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
            {
                // A cleared mission does not get the shadow here.
                UtilComponent.SetActive(objShadow, true);
            }
            UtilComponent.SetActive(objSelectItem, false);
        }
    }
}
