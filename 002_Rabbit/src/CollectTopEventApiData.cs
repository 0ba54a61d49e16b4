/*
 * Wraps the top-screen response of a collect event. Ranking, points and next-reward values are
 * read from appData on each access. The unlocked story ids are copied into a list once, in the
 * constructor. The ranking reward flag is turned into a three-way EVENT_REWARD value.
 */
using System.Collections.Generic;

public class CollectTopEventApiData
{
    public CollectTopEventApiData(AppData appData) {
        this.appData = appData;
        // The list is always created, so it is empty rather than null when unlock_story_ids is
        // missing.
        openStoryIds = new List<int>();
        if (appData.ContainsKey("unlock_story_ids")) {
            // Each array element is cast to int and added in the order the response gives them.
            foreach (AppData mapData in appData["unlock_story_ids"])
            {
                openStoryIds.Add((int)mapData);
            }
        }
    }
    public AppData appData { get; private set; }
    /// 総合順位
    public int userRanking { get { return (int)appData["user_ranking"]; } }
    /// ハイスコア総合順位
    public int userHighScoreRanking { get { return (int)appData["user_high_score_ranking"]; } }
    /// イベントポイント
    public int eventPoint { get { return (int)appData["user_event_point"]; } }
    /// イベント合計ライブスコア
    public int eventTotalHighScore { get { return (int)appData["event_total_live_score"]; } }
    /// イベントアイテムのオブジェクト
    public AppData eventItemData { get { return appData["event_item_data"]; } }
    /// 次回報酬獲得に必要なスコア
    public int nextEventNeetPoint { get { return (int)appData["next_event_need_pt"]; } }
    /// 次回報酬アイテムID
    public int nextEventItemId { get { return (int)appData["next_event_item_id"]; } }
    /// 解放されたストーリーをリストにして返却する
    public List<int> openStoryIds { get; private set; }
    /// 順位報酬 クライアント側で使用 null:データがなかった時、0:受け取っていない時、1:受け取り済み
    public APP_DEFINE.EVENT.EVENT_REWARD isRewardGet {
        get {
            // A flag of 0 means the reward has not been received yet, giving GET_REWARD. Any other
            // value, not only 1, gives ALREADY_GET.
            if (appData.ContainsKey("ranking_gift_accept_flg")) {
                return (int)appData["ranking_gift_accept_flg"] == 0
                    ? APP_DEFINE.EVENT.EVENT_REWARD.GET_REWARD
                    : APP_DEFINE.EVENT.EVENT_REWARD.ALREADY_GET;
            }
            // When the key is absent the result is NONE, which covers the "no data" case in the
            // comment above.
            return APP_DEFINE.EVENT.EVENT_REWARD.NONE;
        }
    }
}
