/*
 * Holds one loop-event round-range effect row: the StartRound to EndRound span, a RepeatPeriod and
 * the asset bundle to use, all copied from AppData at construction.
 */
using UnityEngine;


public class MstEventLoopRoundEffectData
{
    /// <summary>
    /// The three round values are only stored; nothing here enforces StartRound not exceeding
    /// EndRound or a positive RepeatPeriod.
    /// </summary>
    public MstEventLoopRoundEffectData(AppData appData)
    {
        this.Id = (int)appData["id"];
        this.EventId = (int)appData["event_id"];
        this.StartRound = (int)appData["start_round"];
        this.EndRound = (int)appData["end_round"];
        this.RepeatPeriod = (int)appData["repeat_period"];
        this.AssetBundleId = (int)appData["asset_bundle_id"];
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
    /// 適用開始周回数
    /// </summary>
    public int StartRound
    {
        get;
        private set;
    }

    /// <summary>
    /// 適用終了周回数
    /// </summary>
    public int EndRound
    {
        get;
        private set;
    }

    /// <summary>
    /// 繰り返す周期
    /// </summary>
    public int RepeatPeriod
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
}
