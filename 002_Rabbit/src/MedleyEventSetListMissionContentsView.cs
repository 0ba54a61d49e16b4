/*
 * One mission row in the medley mission modal. Init picks the combo, miss or score mission by
 * index, fills the condition text, the achieved mark and the mark sprite, and adds one reward item
 * view per reward. It then repositions the layouts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static APP_DEFINE;

public class MedleyEventSetListMissionContentsView : BaseDataView
{
    public UITable missionTable;

    public UISprite spMission;          //演目
    public UIGrid gridContents;         //Missionの条件スコア
    public UILabel lblContents;         //Missionの条件スコア
    public UISprite spAchiev;            

    public UITable rewardTabel;          

    public void Init(int index, MstEventMedleyMissionData missionData, MissionProgressData missionProgressData)
    {
        int i = index;
        // Index 0 is combo, 1 is miss and 2 is score, matching the three-element contentsView
        // array of the difficulty view; any other index returns before repositioning.
        switch (i)
        {
            case 0:            
                UtilComponent.SetLabel(lblContents, string.Format(MESSAGE_DEFINE.MODAL.EVENT_MEDLEY_MISSION_COMBO, missionData.comboNorma));
                // Convert.ToInt32 turns the achieved flag into 0 or 1 for the sprite name format,
                // so an achieved combo mission uses the name built with 1.
                UtilComponent.SetSprite(spMission, string.Format(APP_DEFINE.EVENT.MEDLEY_MARK_COMBO, Convert.ToInt32(missionProgressData.isComboMission)));
                UtilComponent.SetActive(spAchiev, missionProgressData.isComboMission);
                CreateReward(missionData.comboReward);
                break;

            case 1:
                UtilComponent.SetLabel(lblContents, string.Format(MESSAGE_DEFINE.MODAL.EVENT_MEDLEY_MISSION_MISS, missionData.missNorma));
                UtilComponent.SetSprite(spMission, string.Format(APP_DEFINE.EVENT.MEDLEY_MARK_MISS, Convert.ToInt32(missionProgressData.isMissMission)));
                UtilComponent.SetActive(spAchiev, missionProgressData.isMissMission);
                CreateReward(missionData.missReward);
                break;

            case 2:
                UtilComponent.SetLabel(lblContents, string.Format(MESSAGE_DEFINE.MODAL.EVENT_MEDLEY_MISSION_SCORE, missionData.scoreNorma));
                UtilComponent.SetSprite(spMission, string.Format(APP_DEFINE.EVENT.MEDLEY_MARK_SCORE, Convert.ToInt32(missionProgressData.isScoreMission)));
                UtilComponent.SetActive(spAchiev, missionProgressData.isScoreMission);
                CreateReward(missionData.scoreReward);
                break;
            default:
                return;
        }

        // Repositioned after the label and rewards change so the grid and table lay out the new
        // content.
        gridContents.Reposition();
        missionTable.Reposition();
    }

    private void CreateReward(List<ItemApiData> rewardItemDataList)
    {
        for (int i = 0; i < rewardItemDataList.Count; i++)
        {
            // One prefab instance is created under rewardTabel for each reward, named from its
            // index; the first item is named 0 followed by a space.
            ItemInfoDataView dataView = PrefabBehaviour.Load<ItemInfoDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MEDLEY_SET_LIST_REWARD_DATA_VIEW, rewardTabel.transform, string.Format("{0} ", i));
            dataView.SetItemLabel(rewardItemDataList[i], 0);
            dataView.ViewWillApper();
        }

        // Called once after all rewards are added, so the table arranges them together.
        rewardTabel.Reposition();
    }
}
