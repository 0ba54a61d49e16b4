/*
 * Holds one event mission master row. The constructor reads scalar columns, splits "stage_id" into
 * stageIds, and parses three JSON columns: "reward" into a list, "mission_content" into unlock
 * conditions keyed by eventUnlockId, and "gauge_color" into colors keyed by integer. missionType
 * and clearScore come from whichever unlock condition the dictionary enumerates first, while
 * isMultipleMusic and isMultipleDifficulty compare the listed stages against Cache.mst stage data
 * on each read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MstEventMissionContentData
{
    public AppData appData
    {
        get;
        protected set;
    }
    /// <summary>
    /// ミッションID
    /// </summary>
    public int missionId
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントID
    /// </summary>
    public int eventId
    {
        get;
        private set;
    }

    /// <summary>
    /// マップID
    /// </summary>
    public int mapId
    {
        get;
        private set;
    }

    /// <summary>
    /// 難易度ID
    /// </summary>
    public int difficultyId
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッション内容名
    /// </summary>
    public string missionName
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッション内容文
    /// </summary>
    public string missionText
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッションクリア報酬
    /// </summary>
    public List<ItemApiData> reward
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッション解放条件
    /// </summary>
    public IDictionary<int, EventUnlockApiData> missionContent
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッション種別(最初の解放条件のもの)
    /// </summary>
    public APP_DEFINE.EVENT.MISSION_TYPE missionType
    {
        // Throws InvalidOperationException through FirstContent when missionContent is empty, e.g.
        // when the mission_content column was null or empty.
        get { return FirstContent().missionType; }
    }

    /// <summary>
    /// クリアに必要な値(最初の解放条件のもの)
    /// </summary>
    public int clearScore
    {
        get { return FirstContent().clearScore; }
    }

    /// <summary>
    /// 最初の解放条件. 条件が無ければ例外.
    /// </summary>
    private EventUnlockApiData FirstContent()
    {
        // Returns from inside the loop on the first value, so only one entry is ever looked at; if
        // the loop body never runs there are no conditions and the method throws.
        foreach (EventUnlockApiData content in missionContent.Values)
        {
            return content;
        }
        throw new InvalidOperationException("mission has no content: " + missionId);
    }

    /// <summary>
    /// ミッションゲージ加減区分
    /// </summary>
    public APP_DEFINE.EVENT.MISSION_COUNT_TYPE countType
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッショングループ
    /// </summary>
    public int missionGroup
    {
        get;
        private set;
    }

    /// <summary>
    /// ステージ群獲得
    /// </summary>
    public List<int> stageIds
    {
        get;
        private set;
    }

    /// <summary>
    /// ゲージ色
    /// </summary>
    public IDictionary<int, Color> gaugeColor
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッションクリア対象外
    /// </summary>
    public bool isClearExclude
    {
        get;
        private set;
    }

    public MstEventMissionContentData(AppData appData)
    {
        this.appData = appData;

        missionId = (int)appData["mission_id"];
        eventId = (int)appData["event_id"];
        mapId = (int)appData["map_id"];
        difficultyId = (int)appData["difficulty_id"];

        missionName = (string)appData["mission_name"];
        missionText = (string)appData["mission_text"];

        countType = UtilComponent.ConvertEnumVaule<APP_DEFINE.EVENT.MISSION_COUNT_TYPE>((int)appData["increment_type"]);

        missionGroup = (int)appData["mission_group"];

        // Only a clear_exclude_flg of exactly 1 excludes the mission.
        isClearExclude = (int)appData["clear_exclude_flg"] == 1;

        // stageIds stays null, not empty, when stage_id is null or empty, which is why the
        // multiple-stage checks test for null first.
        if (!string.IsNullOrEmpty((string)appData["stage_id"]))
        {
            stageIds = new List<int>();
            // Splits on commas without removing empty entries, so "101,102" gives [101, 102] while
            // "101,,102" makes int.Parse throw FormatException on the empty piece.
            string[] stageIdsTmp = ((string)appData["stage_id"]).Split(',');
            foreach (string stageId in stageIdsTmp)
            {
                stageIds.Add(int.Parse(stageId));
            }
        }
        string rewardJson = (string)appData["reward"];
        // reward is always non-null and ends empty for a null or empty column or for a JSON shape
        // other than array or object.
        reward = new List<ItemApiData>();

        if (!string.IsNullOrEmpty(rewardJson))
        {
            AppData itemList = MiniJsonData.Deserialize(rewardJson);

            ItemApiData itemApiData;

            if (itemList.IsArray)
            {
                foreach (AppData itemData in itemList)
                {
                    itemApiData = new ItemApiData(itemData);
                    reward.Add(itemApiData);
                }
            }
            else if (itemList.IsMap)
            {

                foreach (KeyValuePair<object, object> itr in itemList)
                {
                    itemApiData = new ItemApiData(itr.Value as AppData);
                    reward.Add(itemApiData);
                }
            }
            else
            {
                reward.Clear();
            }
        }

        string missionUnlockJson = (string)appData["mission_content"];

        // missionContent is always created, so FirstContent meets an empty dictionary rather than
        // null when there is no data.
        missionContent = new Dictionary<int, EventUnlockApiData>();

        if (!string.IsNullOrEmpty(missionUnlockJson))
        {
            AppData missionUnlockList = MiniJsonData.Deserialize(missionUnlockJson);

            EventUnlockApiData eventUnlockApiData;

            if (missionUnlockList.IsArray)
            {
                foreach (AppData itemData in missionUnlockList)
                {
                    eventUnlockApiData = new EventUnlockApiData(itemData);
                    // Keyed by eventUnlockId; two conditions with the same ID make Dictionary.Add
                    // throw ArgumentException.
                    missionContent.Add(eventUnlockApiData.eventUnlockId, eventUnlockApiData);
                }
            }
            else if (missionUnlockList.IsMap)
            {
                foreach (KeyValuePair<object, object> itemData in missionUnlockList)
                {
                    eventUnlockApiData = new EventUnlockApiData(itemData.Value as AppData);
                    missionContent.Add(eventUnlockApiData.eventUnlockId, eventUnlockApiData);
                }
            }
            else
            {
                missionContent.Clear();
            }
        }

        string gaugeColorJsonStr = (string)appData["gauge_color"];

        // gaugeColor stays null when gauge_color is null or empty, so readers must check for null.
        if (!string.IsNullOrEmpty(gaugeColorJsonStr))
        {
            AppData gaugeColorJson = MiniJsonData.Deserialize(gaugeColorJsonStr);

            gaugeColor = new Dictionary<int, Color>();

            Color color;
            AppData dataColor;
            // Treats the parsed JSON as an object: each key is a string parsed to int and each
            // value must hold integer r, g and b fields. For example {"1":{"r":255,"g":128,"b":0}}
            // yields gaugeColor[1] built from 255, 128 and 0.
            foreach (KeyValuePair<object, object> itemData in gaugeColorJson)
            {
                dataColor = itemData.Value as AppData;
                color = Util.ConvertColor((int)dataColor["r"], (int)dataColor["g"], (int)dataColor["b"], 255f);
                gaugeColor.Add(int.Parse((string)itemData.Key), color);
            }
        }
    }

    /// <summary>
    /// 複数楽曲を含むかどうかの判定
    /// StageIDで複数stageGroupを含んでいるかで判定する
    /// </summary>
    public bool isMultipleMusic
    {
        get
        {
            bool result = false;
            // Fewer than two stages, or no stage list at all, gives false.
            if (stageIds != null && 1 < stageIds.Count)
            {
                // The group of the first stage is the reference; any later stage missing from
                // Cache.mst.eventStage for that group means more than one group is involved. For
                // example stageIds [101, 205], where 101 is in group 7 and group 7 has no entry
                // 205, gives true.
                int groupId = Cache.mst.GetMstEventStageDataOne(stageIds[0]).stage_group_id;
                for (int i = 1; i < stageIds.Count; ++i)
                {
                    if(!Cache.mst.eventStage[groupId].ContainsKey(stageIds[i]))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// 複数難易度が選択可能かどうかの判定
    /// StageID内に複数のdifficulty_labelが存在するかで判定する
    /// </summary>
    public bool isMultipleDifficulty
    {
        get
        {
            bool result = false;
            if (stageIds != null && 1 < stageIds.Count)
            {
                // Compares each later stage's difficulty_label with the first one's and stops at
                // the first difference, e.g. labels 1, 1, 2 give true and 1, 1, 1 give false.
                int difficultyLabel = Cache.mst.GetMstEventStageDataOne(stageIds[0]).difficulty_label;
                for (int i = 1; i < stageIds.Count; ++i)
                {
                    if (difficultyLabel != Cache.mst.GetMstEventStageDataOne(stageIds[i]).difficulty_label)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// missionNameが空ならフォーマット文字を使用した名前を返します
    /// </summary>
    /// <param name="strFormatMissionName">文字列フォーマット名</param>
    /// <returns>ミッション名</returns>
    public string GetMissionName(string strFormatMissionName = "")
    {
        // Null and empty names both use the fallback.
        if (missionName == null || missionName == string.Empty)
        {
            if (strFormatMissionName.Length == 0)
            {
                // Only an empty format argument is replaced with
                // MESSAGE_DEFINE.EVENT.MISSION_CONTENT_NAME; a supplied format is used as is.
                strFormatMissionName = MESSAGE_DEFINE.EVENT.MISSION_CONTENT_NAME;
            }

            // missionId fills {0}, e.g. format "Mission {0}" with missionId 12 gives "Mission 12".
            return string.Format(strFormatMissionName, missionId);
        }

        return missionName;
    }
}
