using UnityEngine;

/// <summary>
/// イベント用ステージストア
/// </summary>
public class MstEventStageData : MstStageData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventStageData(AppData appData)
        :
        base(appData)
    {
        // Marks the stage as an event stage; the base constructor runs first, so the value set
        // here is the one that stays.
        stageKind = APP_DEFINE.LIVE.STAGE_KIND.EVENT;
    }

    /// <summary>
    /// イベントID
    /// </summary>
    public int eventId
    {
        get
        {
            return (int)appData["event_id"];
        }
    }

    /// <summary>
    /// イベントポイント
    /// </summary>
    public int eventPoint
    {
        get
        {
            return (int)appData["event_point"];
        }
    }

    /// <summary>
    /// ステージで消費するアイテムの個数
    /// </summary>
    public int lostItemCount
    {
        get
        {
            return (int)appData["lost_item_count"];
        }
    }

    /// <summary>
    /// ステージ消費アイテム発生フラグ
    /// </summary>
    public bool isConsumeItem
    {
        // Only a positive count consumes items; zero or negative means the stage costs nothing.
        get
        {
            return lostItemCount > 0;
        }
    }
}
