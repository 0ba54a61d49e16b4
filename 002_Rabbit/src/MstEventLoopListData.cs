/*
 * Stores one loop-event stage list row and, at construction, resolves its event stage group from
 * Cache.mst so callers get the group object directly.
 */
using UnityEngine;

public class MstEventLoopListData
{
    public MstEventLoopListData(AppData appData)
    {
        this.Id = (int)appData["id"];
        this.EventId = (int)appData["event_id"];
        this.StageNumber = (int)appData["stage_number"];
        this.EventStageGroupId = (int)appData["event_stage_group_id"];
        this.AssetBundleId = (int)appData["asset_bundle_id"];

        // Must run after EventStageGroupId is set because that value is the lookup key; the group
        // has to be resolvable in Cache.mst.eventStageGroup when this row is built, and the
        // reference obtained then is what the property keeps.
        mstEventStageGroupData = Cache.mst.eventStageGroup[EventStageGroupId];
    }

    /// <summary>
    /// ID
    /// </summary>
    public int Id
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントID
    /// </summary>
    public int EventId
    {
        get;
        private set;
    }

    /// <summary>
    /// ステージ番号
    /// </summary>
    public int StageNumber
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントステージグループID
    /// </summary>
    public int EventStageGroupId
    {
        get;
        private set;
    }

    /// <summary>
    /// AssetBundleID
    /// </summary>
    public int AssetBundleId
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントステージグループマスターデータ
    /// </summary>
    public MstEventStageGroupData mstEventStageGroupData
    {
        get;
        private set;
    }
}
