/*
 * Wraps the server's ranking response. RankingApiData turns the top list and the optional list
 * around the current user into RankingUserApiData objects, each reading its fields from its own
 * AppData node. Values are cast when a property is read rather than when the object is built, so a
 * missing or mistyped field only fails at that access.
 */
using System.Collections.Generic;

public class RankingUserApiData
{
    /// <summary>
    /// Raw ranking row; each property below looks up its key here and casts it on every access.
    /// </summary>
    public AppData appData;

    //==========================================================================================
    // 関数:
    //==========================================================================================

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RankingUserApiData(AppData appData)
    {
        this.appData = appData;
    }

    //==========================================================================================
    // パラメータ:
    //==========================================================================================

    /// <summary>
    /// 順位
    /// </summary>
    public int rank
    {
        get
        {
            return (int)appData["rank"];
        }
    }

    /// <summary>
    /// ユーザーID
    /// </summary>
    public string userID
    {
        get
        {
            return (string)appData["user_id"];
        }
    }

    /// <summary>
    /// プレイヤーランク
    /// </summary>
    public int userRank
    {
        get
        {
            return (int)appData["user_rank"];
        }
    }

    /// <summary>
    /// ユーザーネーム
    /// </summary>
    public string nickName
    {
        get
        {
            return (string)appData["nickname"];
        }
    }

    /// <summary>
    /// ピンズ
    /// </summary>
    public int pinsId
    {
        get
        {
            return (int)appData["pins_id"];
        }
    }

    /// <summary>
    /// メインセンターキャラID
    /// </summary>
    public int mainCenterCharaId
    {
        get
        {
            return (int)appData["main_center_chara_id"];
        }
    }

    /// <summary>
    /// メインセンターキャラ能力
    /// </summary>
    public int mainCenterCharaLv
    {
        get
        {
            return (int)appData["main_center_chara_lv"];
        }
    }

    /// <summary>
    /// スコア
    /// </summary>
    public int score
    {
        get
        {
            return (int)appData["score"];
        }
    }
}

public class RankingApiData
{
    /// <summary>
    /// Whole ranking response; myRank and myScore are looked up in it on each access.
    /// </summary>
    public AppData appData;

    // 上位ユーザランキングリスト
    public List<RankingUserApiData> topRankingListData { get; protected set; }

    // 現在ユーザ周辺ランキングリスト
    public List<RankingUserApiData> aroundRankingListData { get; protected set; }

    //==========================================================================================
    // 関数:
    //==========================================================================================

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RankingApiData(AppData appData)
    {
        this.appData = appData;

        // 上位ユーザランキング情報
        topRankingListData = new List<RankingUserApiData>();
        // rankig_data must be present, while my_around_rankig_data is optional and leaves the
        // around list empty when absent. Only entry values are used, so map keys are ignored and
        // the list follows enumeration order.
        foreach (KeyValuePair<object, object> entry in appData["rankig_data"])
        {
            // A value that is not an AppData becomes null through as, giving a row whose
            // properties throw when read.
            AppData ad = entry.Value as AppData;
            RankingUserApiData data = new RankingUserApiData(ad);
            topRankingListData.Add(data);
        }

        // 現在ユーザ周辺ランキング情報
        aroundRankingListData = new List<RankingUserApiData>();
        if (appData.ContainsKey("my_around_rankig_data") == true) {
            foreach (KeyValuePair<object, object> entry in appData["my_around_rankig_data"])
            {
                AppData ad = entry.Value as AppData;
                RankingUserApiData data = new RankingUserApiData(ad);
                aroundRankingListData.Add(data);
            }
        }
    }

    //==========================================================================================
    // パラメータ:
    //==========================================================================================

    /// <summary>
    /// ユーザーの順位
    /// </summary>
    public int myRank
    {
        get
        {
            return (int)appData["my_rank"];
        }
    }

    /// <summary>
    /// ユーザーのスコア
    /// </summary>
    public int myScore
    {
        get
        {
            return (int)appData["my_score"];
        }
    }
	
}
