/*
 * Builds one medley-list master entry from an AppData row. Scalar columns become properties, the
 * "condition" column is parsed from JSON into an AppData, and the "reward" column is parsed into
 * ItemApiData items. The comma-separated stage id strings are split, and each id is looked up
 * through Cache.mst.GetMstEventStageDataOne, so the stage master must be loaded before any list
 * entry is constructed. conditionValue is derived from the parsed condition after all other fields
 * are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class MstEventMedleyListData
{
    public AppData appData { get; private set; }
    public int medleyListId { get; private set; }
    public int medleyGroupId { get; private set; }
    public int medleySettingId { get; private set; }
    public int medleyMissionId { get; private set; }
    public int difficulty { get; private set; }
    public int eventPoint { get; private set; }
    public int encoreEventPoint { get; private set; }
    public string stageIds { get; private set; }
    public string encoreStageIds { get; private set; }
    public int clearCondisionCount { get; private set; }
    /// <summary>
    /// Parsed form of the "condition" JSON column; GetConditionData walks it element by element as
    /// AppData entries.
    /// </summary>
    public AppData condition { get; private set; }
    public int conditionType { get; private set; }
    public int conditionValue { get; private set; }
    public int requireStamina { get; private set; }
    public int actorId { get; private set; }
    public int faceType { get; private set; }
    public string words { get; private set; }
    public List<ItemApiData> reward { get; private set; }
    public int friendGachaPt { get; private set; }
    public int guestGachaPt { get; private set; }
    public int baseUserExp { get; private set; }
    public int baseCharaExp { get; private set; }
    public int baseGameCoin { get; private set; }
    public int gradeSS { get; private set; }
    public int gradeS { get; private set; }
    public int gradeA { get; private set; }
    public int gradeB { get; private set; }
    public int gradeC { get; private set; }

    /// <summary>
    /// Filled by the constructor with one element per comma-separated id in stageIds, in the same
    /// order as the ids.
    /// </summary>
    public List<MstEventStageData> stageDataList = new List<MstEventStageData>();
    public List<MstEventStageData> encoreStageDataList = new List<MstEventStageData>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MstEventMedleyListData(AppData appData)
    {
        this.appData = appData;
        medleyListId = (int)appData["medley_list_id"];
        medleyGroupId = (int)appData["medley_group_id"];
        medleySettingId = (int)appData["medley_setting_id"];
        medleyMissionId = (int)appData["medley_mission_id"];
        difficulty = (int)appData["difficulty"];
        eventPoint = (int)appData["event_point"];
        encoreEventPoint = (int)appData["encore_event_point"];
        stageIds = (string)appData["stage_ids"];
        encoreStageIds = (string)appData["encore_stage_ids"];
        clearCondisionCount = (int)appData["clear_condition_count"];
        string jsonData = (string)this.appData["condition"];
        condition = MiniJsonData.Deserialize(jsonData);
        requireStamina = (int)appData["require_stamina"];
        actorId = (int)appData["actor_id"];
        faceType = (int)appData["face_type"];
        words = (string)appData["words"];
        reward = SetRewardData("reward");
        friendGachaPt = (int)appData["friend_gacha_pt"];
        guestGachaPt = (int)appData["guest_gacha_pt"];
        baseUserExp = (int)appData["base_user_exp"];
        baseCharaExp = (int)appData["base_chara_exp"];
        baseGameCoin = (int)appData["base_game_coin"];
        gradeSS = (int)appData["grade_ss"];
        gradeS = (int)appData["grade_s"];
        gradeA = (int)appData["grade_a"];
        gradeB = (int)appData["grade_b"];
        gradeC = (int)appData["grade_c"];

        // Example: "101,102,103" splits into three strings, each parsed with int.Parse; an empty
        // string splits into one empty element, which int.Parse rejects with a FormatException, so
        // the column must hold at least one id.
        string[] mediaStageIds = stageIds.Split(',');
        foreach (string iId in mediaStageIds)
        {
            stageDataList.Add(Cache.mst.GetMstEventStageDataOne(int.Parse(iId)));
        }

        // Same parsing for the encore stage ids, filling encoreStageDataList in id order.
        string[] mediaEncoreStageIds = encoreStageIds.Split(',');
        foreach (string iId in mediaEncoreStageIds)
        {
            encoreStageDataList.Add(Cache.mst.GetMstEventStageDataOne(int.Parse(iId)));
        }

        // Must run after condition has been deserialized above, since it reads the parsed value.
        conditionValue = GetConditionData(condition, "count");

    }

    /// <summary>
    /// Scans every entry of the parsed condition and returns the value under key from the last
    /// entry that has it, or 0 if none does. Example: [{"type":1,"count":3},{"count":5}] with key
    /// "count" gives 5. The loop treats each element as an AppData, which fits a JSON array of
    /// objects. The parameter shadows the appData property.
    /// </summary>
    int GetConditionData(AppData appData, string key)
    {
        int val = 0;
        foreach (AppData conditionData in appData)
        {
            if (conditionData.ContainsKey(key))
            {
                val = (int)conditionData[key];
            }
        }

        return val;
    }

    /// <summary>
    /// 報酬情報データを設定
    /// </summary>
    List<ItemApiData> SetRewardData(string rewardName)
    {
        // A missing column returns null, unlike an empty string, which returns an empty list.
        if (!appData.ContainsKey(rewardName))

        {
            return null;
        }

        List<ItemApiData> returnRewardList = new List<ItemApiData>();

        string rewardJson = (string)appData[rewardName];

        if (0 < rewardJson.Length)
        {
            // Array JSON gives one item per element, and map JSON gives one item per value with
            // the keys ignored. Any other shape, such as a bare number, returns an empty list.
            AppData responseRewardList = MiniJsonData.Deserialize(rewardJson);

            ItemApiData itemApiData;
            if (responseRewardList.IsArray)
            {
                // 配列だった場合
                foreach (AppData rewardData in responseRewardList)
                {
                    itemApiData = new ItemApiData(rewardData);
                    returnRewardList.Add(itemApiData);
                }
            }
            else if (responseRewardList.IsMap)
            {
                // マップだった場合
                foreach (KeyValuePair<object, object> pair in responseRewardList)
                {
                    itemApiData = new ItemApiData(pair.Value as AppData);
                    returnRewardList.Add(itemApiData);
                }
            }
        }
        else
        {
            returnRewardList.Clear();
        }

        return returnRewardList;
    }

}
