/*
 * Exposes one event ranking reward row by reading AppData on every property access; the
 * constructor only stores the reference.
 */
using UnityEngine;

public class MstEventRankingData
{
    public AppData appData
    {
        get;
        protected set;
    }

    /// <summary>
    /// ランキング報酬のID
    /// </summary>
    public int rankingId
    {
        get
        {
            // rankingId reads the "exchange_id" column.
            return (int)appData["exchange_id"];
        }
    }

    /// <summary>
    /// イベントのID
    /// </summary>
    public int eventId
    {
        get
        {
            return (int)appData["event_id"];
        }
    }

    /// <summary>
    /// ランキング報酬の種類
    /// </summary>
    public int rankingType
    {
        get
        {
            return (int)appData["ranking_type"];
        }
    }

    /// <summary>
    /// 順位ランキングの開始順位
    /// </summary>
    public int fromRank
    {
        get
        {
            // fromRank and toRank are returned as stored; nothing here checks their order or
            // decides whether the bounds are inclusive.
            return (int)appData["from_rank"];
        }
    }

    /// <summary>
    /// 順位ランキングの終了順位
    /// </summary>
    public int toRank
    {
        get
        {
            return (int)appData["to_rank"];
        }
    }

    /// <summary>
    /// 報酬アイテム種類
    /// </summary>
    public int itemType
    {
        get
        {
            return (int)appData["item_type"];
        }
    }

    /// <summary>
    /// 報酬アイテムのID
    /// </summary>
    public int itemId
    {
        get
        {
            return (int)appData["item_id"];
        }
    }

    /// <summary>
    /// 報酬アイテム個数
    /// </summary>
    public int itemQuantity
    {
        get
        {
            return (int)appData["item_quantity"];
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventRankingData(AppData appData)
    {
        // No column is read here, so each value is taken from appData only when its property is
        // accessed.
        this.appData = appData;
    }
}
