/*
 * Stores one loop-event effect master row: the event, round and stage number it applies to, plus
 * an asset bundle ID, title and BGM name.
 */
using UnityEngine;


public class MstEventLoopEffectData
{
    /// <summary>
    /// All seven columns are read once here and are read-only afterward through private setters, so
    /// the object keeps the values it had at construction even if the AppData changes later.
    /// </summary>
    public MstEventLoopEffectData(AppData appData)
    {
        this.Id = (int)appData["id"];
        this.EventId = (int)appData["event_id"];
        this.Round = (int)appData["round"];
        this.StageNumber = (int)appData["stage_number"];
        this.AssetBundleId = (int)appData["asset_bundle_id"];
        this.Title = (string)appData["title"];
        this.BgmName = (string)appData["bgm_name"];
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
    /// 周回
    /// </summary>
    public int Round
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
    /// AssetBundleID
    /// </summary>
    public int AssetBundleId
    {
        get;
        private set;
    }

    /// <summary>
    /// タイトル
    /// </summary>
    public string Title
    {
        get;
        private set;
    }

    /// <summary>
    /// BGM名
    /// </summary>
    public string BgmName
    {
        get;
        private set;
    }
}
