/*
 * Reads the medley event top response once in the constructor into typed properties. These cover
 * the rankings, event points, high score, stamina with its change time, the item block and a list
 * of ranking list ids. Only the reward flag is evaluated later, from the stored AppData.
 */
using System;
using System.Collections.Generic;
using Rabbit.Data;

public class MedleyTopEventApiData {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MedleyTopEventApiData(AppData appData) {
        // Every key except ranking_gift_accept_flg is read with a direct cast, so each must be
        // present with the expected type.
        this.appData = appData;

        // ユーザ順位
        userRanking = (int)this.appData["user_ranking"];

        // ハイスコア順位
        userHighScoreRanking = (int)this.appData["user_highscore_ranking"];

        // EP
        eventPoint = (int)this.appData["user_event_point"];

        // ハイスコア
        eventTotalHighScore = (int)this.appData["highscore"];

        // アイテム（リザルトデータに入る）
        eventItemData = (AppData)this.appData["event_item_data"];

        // 活力
        stamina = (int)this.appData["life"];

        // 活力変化時間
        changeStaminaDate = (DateTime)this.appData["life_update_date"];

        // ランキングリストID
        AppData rankingListIdsData = this.appData["rankin_list_ids"];
        // rankinListIds is created by its field initializer, which runs before this constructor
        // body, so the list already exists when ids are added.
        foreach( AppData idData in rankingListIdsData ) {
            rankinListIds.Add((int)idData);
        }
    }

    //==========================================================================================
    // パラメータ:
    //==========================================================================================

    /// <summary>
    /// AppData
    /// </summary>
    public AppData appData { get; private set; }

    /// <summary>
    /// ユーザ順位
    /// </summary>
    public int userRanking { get; private set; }

    /// <summary>
    /// ハイスコア順位
    /// </summary>
    public int userHighScoreRanking { get; private set; }

    /// <summary>
    /// EP数
    /// </summary>
    public int eventPoint { get; private set; }

    /// <summary>
    /// ハイスコア
    /// </summary>
    public int eventTotalHighScore { get; private set; }

    /// <summary>
    /// アイテムデータ
    /// </summary>
    public AppData eventItemData { get; private set; }

    /// <summary>
    /// 活力数
    /// </summary>
    public int stamina { get; private set; }

    // 活力変化時間
    public DateTime changeStaminaDate { get; private set; }

    // それぞれのランキングリストID
    public List<int> rankinListIds = new List<int>();

    // ランキングの報酬を取得してるか？
    public APP_DEFINE.EVENT.EVENT_REWARD isRewardGet {
        get {
            // A missing flag means NONE; a flag of 0 gives NORMAL and any other number gives
            // ALREADY.
            if (appData.ContainsKey("ranking_gift_accept_flg") == false) {
                return APP_DEFINE.EVENT.EVENT_REWARD.NONE;
            }
            return ((int)appData["ranking_gift_accept_flg"] != 0 ? APP_DEFINE.EVENT.EVENT_REWARD.ALREADY : APP_DEFINE.EVENT.EVENT_REWARD.NORMAL);
        }
    }
}
