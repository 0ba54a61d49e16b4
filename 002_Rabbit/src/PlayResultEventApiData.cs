/*
 * Pulls the event part out of a play result response. Every key is optional: point counters stay 0
 * and collections stay empty when a key is missing. The total event points after play are derived
 * from the three point values. Rewards and reward items are accepted whether the node is a map or
 * an array. Drop item counts are keyed by item ids parsed from string keys. The point bonus from
 * event skills comes from MusicInterface's current effect values, not from the response.
 */
using System.Collections.Generic;

public class PlayResultEventApiData
{
    //総合エクストラマッチポイント
    public int allEventPt { get; private set; }

    //プレイ前の総合エクストラマッチポイント
    public int preAllEventPt { get; private set; }

    //チャレンジ獲得エクストラマッチポイント
    public int challengeEventPt { get; private set; }

    //獲得エクストラマッチポイント(通常)
    public int getEventPt { get; private set; }

    //ポイント増加率 API
    public float getEventPtRatio { get; private set; }

    //ポイント増加率 イベントらブ効果
    public int ptRatioByEventSkil { get; private set; }

    //獲得イベントアイテム Dictionary[イベントアイテムID,個数]
    public Dictionary<int, int> getEventItemDict { get; private set; }

    //獲得追加イベントアイテム Dictionary[イベントアイテムID,個数]
    public Dictionary<int, int> getAddEventItemDict { get; private set; }

    //ランキング入賞かどうか
    public bool isRankIn { get; private set; }

    public List<GetEventRewardData> getEventRewardData { get;private set; }

    public Dictionary<int, int> getRewardEventItemData { get; private set; }

    //アピールイベント：獲得アピールポイント(基本)
    public int appealPoint { get; private set; }

    //アピールイベント：獲得アピールポイント(スキルボーナス)
    public int skillAppealPoint { get; private set; }

    //アピールイベント：獲得アピールポイント(コンボボーナス)
    public int comboBonusAppealPoint { get; private set; }

    //アピールイベント：プレイ後の累計アピールポイント
    public int totalAppealPoint { get; private set; }

    //アピールイベント：今回解放されたマップ
    public List<int> openMapIds { get; private set; }

	/// <summary>
	/// Every collection is created before parsing, so callers get empty lists and dictionaries
	/// rather than null.
	/// </summary>
	public PlayResultEventApiData(AppData appData)
    {
        getEventPt      = 0;
        challengeEventPt = 0;
        preAllEventPt   = 0;

        ptRatioByEventSkil = 0;

        isRankIn = false;

        getEventRewardData = new List<GetEventRewardData>();

        if (appData.ContainsKey("get_event_pt"))
        {
            getEventPt = (int)appData["get_event_pt"];
        }

        if (appData.ContainsKey("get_stage_challenge_event_pt"))
        {
            challengeEventPt = (int)appData["get_stage_challenge_event_pt"];
        }

        if (appData.ContainsKey("event_pt"))
        {
            preAllEventPt = (int)appData["event_pt"];
        }

        if (appData.ContainsKey("rankin_flg"))
        {
            // Any non-zero rankin_flg counts as a ranking entry.
            this.isRankIn = (int)appData["rankin_flg"] != 0;
        }

        //最新のptを演算
        allEventPt = preAllEventPt + getEventPt + challengeEventPt;

        // The appeal point values are not reset first and stay at their default of 0 when their
        // keys are absent.
        if (appData.ContainsKey("get_appeal_pt"))
        {
            appealPoint = (int)appData["get_appeal_pt"];
        }

        if (appData.ContainsKey("get_skill_appeal_pt"))
        {
            skillAppealPoint = (int)appData["get_skill_appeal_pt"];
        }

        if (appData.ContainsKey("get_combo_bonus_appeal_pt"))
        {
            comboBonusAppealPoint = (int)appData["get_combo_bonus_appeal_pt"];
        }

        if (appData.ContainsKey("appeal_pt"))
        {
            totalAppealPoint = (int)appData["appeal_pt"];
        }

        openMapIds = new List<int>();
        // Only map ids this play opened, filled from the same response as the rest of this object.
        if (appData.ContainsKey("open_map_ids"))
        {
            foreach (AppData openMap in appData["open_map_ids"])
            {
                openMapIds.Add((int)openMap);
            }
        }

        if (appData.ContainsKey("get_event_reward"))
        {
            AppData data = appData["get_event_reward"];

            // For a map, only the values are used and the keys are ignored. A node that is neither
            // a map nor an array leaves the list empty.
            if (data.IsMap)
            {
                foreach (KeyValuePair<object, object> kv in data)
                {
                    AppData eventRewardData = kv.Value as AppData;

                    GetEventRewardData tmpEventRewardData = new GetEventRewardData(eventRewardData);
                    getEventRewardData.Add(tmpEventRewardData);
                }
            }
            else if (data.IsArray)
            {
                foreach (AppData eventRewardData in data)
                {
                    GetEventRewardData tmpEventRewardData = new GetEventRewardData(eventRewardData);
                    getEventRewardData.Add(tmpEventRewardData);
                }
            }
        }


        getRewardEventItemData = new Dictionary<int,int>();

        if (appData.ContainsKey("get_event_item"))
        {
            // Declared outside the loops, so an entry without item_id or item_quantity reuses the
            // previous entry's value. Dictionary.Add throws if the same item id comes twice.
            int tmpItemId = 0;
            int tmpItemCount = 0;

            AppData data = appData["get_event_item"];
            if (data.IsMap)
            {
                foreach (KeyValuePair<object, object> kv in data)
                {
                    AppData uEventItem = kv.Value as AppData;

                    if (uEventItem.ContainsKey("item_id"))
                    {
                        tmpItemId = (int)uEventItem["item_id"];
                    }

                    if (uEventItem.ContainsKey("item_quantity"))
                    {
                        tmpItemCount = (int)uEventItem["item_quantity"];
                    }
                    getRewardEventItemData.Add(tmpItemId, tmpItemCount);
                }
            }
            else if (data.IsArray)
            {
                foreach (AppData uEventItem in data)
                {
                    if (uEventItem.ContainsKey("item_id"))
                    {
                        tmpItemId = (int)uEventItem["item_id"];
                    }

                    if (uEventItem.ContainsKey("item_quantity"))
                    {
                        tmpItemCount = (int)uEventItem["item_quantity"];
                    }
                    getRewardEventItemData.Add(tmpItemId, tmpItemCount);
                }
            }
        }

        getEventItemDict = new Dictionary<int, int>();
        if (appData.ContainsKey("get_drop_event_item"))
        {
            int itemId = 0;
            int itemCount = 0;

            //獲得イベントアイテム取得
            AppData data = appData["get_drop_event_item"];
            // Keys are item ids sent as strings and values are counts, so {"501": 3} gives 501 →
            // 3.
            foreach (KeyValuePair<object, object> kv in data)
            {
                itemId    = int.Parse(kv.Key as string);
                itemCount = (int)(kv.Value as AppData);

                getEventItemDict.Add(itemId, itemCount);
            }
        }

        //イベントスキル効果
        getAddEventItemDict = new Dictionary<int, int>();
        if (appData.ContainsKey("get_skill_increase_drop_event_item"))
        {
            int itemId = 0;
            int itemCount = 0;

            //獲得イベントアイテム取得
            AppData data = appData["get_skill_increase_drop_event_item"];
            // Same shape as get_drop_event_item, holding only the extra items granted by an event
            // skill effect.
            foreach (KeyValuePair<object, object> kv in data)
            {
                itemId = int.Parse(kv.Key as string);
                itemCount = (int)(kv.Value as AppData);

                getAddEventItemDict.Add(itemId, itemCount);
            }
        }

        // Read from MusicInterface's global skill effect values. The bonus stays 0 when the
        // point-up skill type is absent.
        if (MusicInterface.Instance.eventSkillEffectValues.ContainsKey(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_EVENT_POINT_UP))
        {
            this.ptRatioByEventSkil = MusicInterface.Instance.eventSkillEffectValues[APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_EVENT_POINT_UP];
        }
    }
}
