/*
 * Wraps the play result response. Scalar values are cast out of appData on each property read.
 * Per-character exp, reward items, trust notices, clear data, rank-up data, the event part and the
 * challenge counts are built once in the constructor. Derived values include total exp after play,
 * trust gained over all characters, the grade's index in grade_strings, and whether the total
 * challenge clear count went up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PlayResultApiData
{
    public AppData appData { get; protected set; }

    /// <summary>
    /// Ordered from lowest to highest grade. gradeIdx returns the position of the response's grade
    /// in this array.
    /// </summary>
    public string[] grade_strings = new string[] { "d", "c", "b", "a", "s", "ss" };

    //--- 獲得経験値 ---
    public int now_exp { get { return (int)appData["now_exp"]; } }		// 獲得後のユーザー経験値
    /// <summary>
    /// A value whose text contains a dot is parsed as float and cut toward zero, so "12.7" gives
    /// 12. Any other value goes through the int cast.
    /// </summary>
    public int get_exp
    {
        get
        {
            // GM調整で小数で値が来ることもあるので処理を入れて対応.
            string tmp_get_exp = (string)appData["get_exp"];
            if (tmp_get_exp.Contains("."))
            {
                float tmp_ret = float.Parse(tmp_get_exp);
                return (int)tmp_ret;
            }
            return (int)appData["get_exp"];
        }
    }		// 獲得経験値
    // ---
    public int after_exp { get { return get_exp + now_exp; } }
    public int clearCount { get { return (int)appData["clear_count"]; } }
    public int finishCount { get { return (int)appData["finish_count"]; } }
    public int get_coin { get { return (int)appData["get_coin"]; } }					// 獲得魔法
    public int high_score { get { return (int)appData["high_score"]; } }
    public int before_high_score { get { return (int)appData["before_high_score"]; } }	// ハイスコア更新前のハイスコア
    public int max_combo { get { return (int)appData["max_combo"]; } }						// 最大コンボ数
    public int get_friend_point { get { return (int)appData["get_friend_point"]; } }		// ユーザー経験値による加算友情ポイント

    public int stageType { get { return (int)appData["stage_type"]; } }                             //難易度ビュー判定用に使用
    public int pinsEffectFlg { get { return (int)appData["pins_effect_flg"]; } }                    //効果入力リザルトをコメ表示


    //プレイしたステージの累計プレイ回数リスト
    public List<AppData> clearData { get; private set; }

    //クリア評価
    public string grade { get { return (string)appData["grade"]; } }

    //trust通知リスト
    public List<string> trustNoticeList { get; private set; }

    /// <summary>
    /// These return the nested nodes. The trust helpers below treat null as missing data.
    /// </summary>
    public AppData beforeTrustData { get { return appData["before_trusts"]; } }				// プレイ前の信頼度情報
    public AppData afterTrustData { get { return appData["after_trusts"]; } }				// プレイ後の信頼度情報

    //処理済みデータ
    public PlayResultEventApiData eventResult { get; private set; }

    public bool eventScoreUpdateFlg
    {
        get
        {
            if (!appData.ContainsKey("event_score_update_flg"))
            {
                AppDebug.Log("---------------Not_event_score_update_flg--------------");
                return false;
            }
            return ((int)appData["event_score_update_flg"]) == 1;
        }
    }

    public int totalEventScore
    {
        get
        {
            return (int)appData["event_total_live_score"];
        }
    }

    public RankUpBonusApiData rankupApiData { get; private set; }

    // 指定楽曲のキャラのTrust数値
    public int GetBeforeTrust(int charaStyleId)
    {
        // Without before_trusts, every character counts as 0. GetAfterTrust returns 5 in the same
        // case.
        if (beforeTrustData == null)
        {
            return 0;
        }

        return (int)beforeTrustData[charaStyleId.ToString()];
    }

    public int GetAfterTrust(int charaStyleId) {
        if (afterTrustData == null)
        {
            return 5;
        }

        return (int)afterTrustData[charaStyleId.ToString()];
    }

    // チャレンジを含めてクリアしたか
    public bool isCleardChallenge {
        get {
            // True only when the total clear count rose during this play, for example from 4 to 5.
            // Both objects are built in the constructor.
            return beforeChallengeApiData.getAllCount < afterChallengeApiData.getAllCount;
        }
    }

    // チャレンジクリア情報
    public ChallengeClearApiData beforeChallengeApiData;
    public ChallengeClearApiData afterChallengeApiData;

    // 今回獲得したTrust値
    public int getTrust
    {
        // Adds up after minus before for each style id in after_trusts, and the list keeps a
        // repeated id from counting twice. With after {3:12, 7:5} and before {3:10, 7:5}, the
        // result is 2. Each style id must also be present in before_trusts.
        get
        {
            int res = 0;

            if (afterTrustData == null)
            {
                return 0;
            }

            List<int> list = new List<int>();

            foreach (KeyValuePair<object, object> kv in afterTrustData)
            {

                AppDebug.Log("styleId:" + kv.Key + ", tsut:" + kv.Value);

                AppData afterData = kv.Value as AppData;
                int styleId = int.Parse(kv.Key as string);

                if (!list.Contains(styleId))
                {
                    int afterTrust = int.Parse((string)afterData);
                    int beforeTrust = (int)beforeTrustData[styleId.ToString()];

                    // 今回獲得分の追加
                    int addTrust = afterTrust - beforeTrust;

                    res += addTrust;
                    list.Add(styleId);
                }
            }

            return res;
        }
    }

    // gradeの番号を取得
    public int gradeIdx
    {
        get
        {
            // A grade of "s" gives 4. A missing or unknown grade gives 0, the same as "d".
            for (int i = 0; i < grade_strings.Length; ++i)
            {
                if (grade_strings[i] == grade)
                {
                    return i;
                }
            }

            return 0;
        }
    }


    //ギルドランク
    public int guerrillaRank { get; private set; }

    //前回のTotalハイスコア
    public int LastHighScore { get; private set; }

    // キャラ別経験値情報
    public int get_chara_exp = 10;
    public Dictionary<string, ExpApiData> charaExpDict { get; private set; }


    public int get_chara_trust = 5;

    // 所得アイテム
    public List<ItemApiData> itemDataList { get; private set; }
    
    //イベントスキル 追加報酬の効果があたったか
    public bool isEncoreClear { get; private set; }

    //ハイスコア更新されたか
    public bool isUpdateHighScore { get; private set; }

    //メドレーイベント：セットリストミッション(combo/miss/score ごとの status, is_new)
    public AppData medleyMissionData { get; private set; }

    public PlayResultApiData(AppData appData)
    {
        this.appData = appData;

        // Overrides the field initializer, then adds get_exp minus now_exp for each character. A
        // character with get_exp 50 and now_exp 30 adds 20.
        get_chara_exp = 0;
        charaExpDict = new Dictionary<string, ExpApiData>();

        //プレイキャラの経験値編集
        if (this.appData.ContainsKey("chara_exp"))
        {
            foreach (KeyValuePair<object, object> kv in this.appData["chara_exp"])
            {
                string charaName = (string)kv.Key;
                AppData data = (AppData)kv.Value;

                ExpApiData expData = new ExpApiData(data);
                charaExpDict.Add(charaName, expData);
                get_chara_exp += (expData.get_exp - expData.now_exp);
            }
        }

        //報酬リスト
        itemDataList = new List<ItemApiData>();
        if (this.appData.ContainsKey("get_item_data"))
        {
            foreach (AppData node in this.appData["get_item_data"])
            {
                ItemApiData itemData = new ItemApiData(node);
                itemDataList.Add(itemData);
            }
        }

        //trust通知の生成
        trustNoticeList = new List<string>();
        if (this.appData.ContainsKey("notice_trust"))
        {
            foreach (AppData noticeNode in this.appData["notice_trust"])
            {
                string notice = (string)noticeNode["message"];
                trustNoticeList.Add(notice);
            }
        }


        //演奏(クリア)ステージ通知リスト
        if (this.appData.ContainsKey("clear_data"))
        {
            // Unlike the other lists, clearData stays null when clear_data is absent.
            clearData = new List<AppData>();
            foreach (AppData data in this.appData["clear_data"])
            {
                clearData.Add(data);
            }
        }

        //奏者ランクアップ情報
        if (this.appData.ContainsKey("rank_up_data"))
        {
            rankupApiData = new RankUpBonusApiData(this.appData["rank_up_data"]);
        }
        else
        {
            // With no rank_up_data, an object is still built from TreeData.Map, so rankupApiData
            // is never null.
            rankupApiData = new RankUpBonusApiData(TreeData.Map);
        }
        
        //イベント情報
        eventResult = new PlayResultEventApiData(appData);

        //チャレンジ情報
        beforeChallengeApiData = new ChallengeClearApiData(appData["before_challenge_clear_counts"]);
        afterChallengeApiData = new ChallengeClearApiData(appData["after_challenge_clear_counts"]);

        // Each optional field below keeps its default of 0, false or null when its key is absent.
        if (this.appData.ContainsKey("last_hi_score"))
        {
            this.LastHighScore = (int)this.appData["last_hi_score"];
        }

        if (this.appData.ContainsKey("guerrilla_rank"))
        {
            this.guerrillaRank = (int)this.appData["guerrilla_rank"];
        }

        if (this.appData.ContainsKey("is_encore_clear"))
        {
            this.isEncoreClear = (int)this.appData["is_encore_clear"] == 1;
        }

        if (this.appData.ContainsKey("update_high_score_flg"))
        {
            // This flag is cast to bool directly, while is_encore_clear above is compared with 1.
            this.isUpdateHighScore = (bool)this.appData["update_high_score_flg"];
        }

        if (this.appData.ContainsKey("medley_mission"))
        {
            this.medleyMissionData = this.appData["medley_mission"];
        }
    }
}
