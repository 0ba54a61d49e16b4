/*
 * Fills one reward group in an area-mission reward list. It sets the map and mission names when
 * content data is given, rebuilds one reward entry per item under parent with the same obtained
 * flag, and sizes the background from the item count. The parent is repositioned after a frame
 * wait so the grid has settled.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エリアミッションの報酬一覧用のコンポーネント
/// </summary>
public class AreaMissionRewardGroupDataView : EventGiftRankingGroupDataView
{
    /// <summary>
    /// マップ名
    /// </summary>
    public UILabel lblMapName;
    /// <summary>
    /// ミッション名
    /// </summary>
    public UILabel lblMissionName;
    
    /// <summary>
    /// データのセット
    /// </summary>
    /// <param name="itemDataList"></param>
    /// <param name="isClear"></param>
    /// <param name="mContentData"></param>
    public void CreateRewardData(List<ItemApiData> itemDataList, bool isClear, MstEventMissionContentData mContentData = null)
    {
        // ミッション名とマップ名をセット
        if (mContentData != null)
        {
            // The map name comes from master map data looked up by the content's event ID and map
            // ID.
            UtilComponent.SetLabel(lblMapName, Cache.mst.eventMissionMapData[mContentData.eventId][mContentData.mapId].mapName);
            UtilComponent.SetLabel(lblMissionName, mContentData.missionName);
        }


        // Old entries are destroyed first, so calling this again does not stack rewards.
        UtilComponent.DestroyChildren(parent.gameObject);

        foreach (ItemApiData data in itemDataList)
        {
            var itemList = PrefabBehaviour.Load<AreaMissionEventRewardDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_AREA_MISSION_REWARD_DATA_VIEW, parent.transform, "data");
            // The API item type is cast to DROP_TYPE before the label is set.
            itemList.SetItemLabel((APP_DEFINE.DROP_TYPE)data.itemType, data.itemId, data.itemQuantity);
            // All entries in the group share the same obtained flag.
            itemList.SetGetIcon(isClear);
            itemList.ViewWillApper();
        }
        // Height is 85 for one item plus 50 for each further item, e.g. 3 items gives 185 and an
        // empty list gives 35.
        spBackground.height = 85 + ((itemDataList.Count - 1) * 50);
        // アイテムの一覧がグリッドできれいにならんでから、グループのサイズを調整
        CallbackWaitForFrame(RepositionParent);
    }
}
