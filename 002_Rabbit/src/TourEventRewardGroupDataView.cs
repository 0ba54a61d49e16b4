/*
 * Builds one mission's reward group. It sets the mission name and replaces the grid's children
 * with one reward prefab per item, each marked as obtained when isClear is set. The background
 * height is 85 plus 50 for each item after the first, e.g. 185 for three items, and the grid is
 * repositioned one frame later.
 */
using UnityEngine;
using System.Collections.Generic;

public class TourEventRewardGroupDataView : BaseDataView
{

    [SerializeField]
    UIGrid parent;
    [SerializeField]
    UISprite spBackground;
    [SerializeField]
    UILabel lblMissionName;



    public void CreateRewardData(List<ItemApiData> itemDataList, bool isClear, MstEventTourMissionData mMissionData)
    {
        UtilComponent.SetLabel(lblMissionName, mMissionData.missionName);

        UtilComponent.DestroyChildren(parent.gameObject);
        foreach (ItemApiData i in itemDataList)
        {
            // Each item loads a new prefab instance named "data" under the grid.
            MissionRewardGroupItemDataView exchangeItemView = PrefabBehaviour.Load<MissionRewardGroupItemDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_REWARD_GROUP_ITEM_DATA_VIEW, parent.transform, "data");
            exchangeItemView.SetItemLabel((APP_DEFINE.DROP_TYPE)i.itemType, i.itemId, i.itemQuantity, 0);
            exchangeItemView.SetGetIcon(isClear);
            exchangeItemView.ViewWillApper(null);
        }
        // 伸縮用素材の高さを調整
        spBackground.height = 85 + (itemDataList.Count - 1) * 50;
        // 背景の高さが反映された後に行う
        CallbackWaitForFrame(RepositionParent, 1);
    }

    /// <summary>
    /// Public so it can be handed to CallbackWaitForFrame as the delayed reposition step.
    /// </summary>
    public void RepositionParent()
    {
        parent.Reposition();
    }

}
