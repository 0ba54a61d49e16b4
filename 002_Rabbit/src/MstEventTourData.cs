/// <summary>
/// TOURイベントマップ.
/// </summary>
using System.Collections.Generic;

/// <summary>
/// マスタデータのTOURイベントテーブル
/// event_tour の カラム名を合わせるためCamel表記とする
/// </summary>
public class MstEventTourData
{
    // キー
    public int eventId { get; private set; }

    /// <summary>
    /// 報酬アイテムリスト
    /// </summary>
    public List<ItemApiData> allMissionClearReward { get; private set; }
    /// <summary>
    /// Both reward lists are created in every case, so after construction they are empty rather
    /// than null.
    /// </summary>
    public List<ItemApiData> allAreaClearReward { get; private set; }

    /// <summary>
    /// Builds two reward lists from two JSON columns with the same steps. A null or empty string
    /// gives an empty list, and an array gives one item per element. Anything that is not an array
    /// is enumerated as key/value pairs, and each value is taken as an item row.
    /// </summary>
    public MstEventTourData(AppData appData)
    {
        eventId = (int)appData["event_id"];

        {
            // There is no IsMap branch here: non-array JSON always goes to the pair loop, so its
            // enumeration must yield KeyValuePair entries for the cast in that loop to work.
            var allMissionClearRewardJson = (string)appData["all_mission_clear_reward"];  // JSON形式
            allMissionClearReward = new List<ItemApiData>();
            if (!string.IsNullOrEmpty(allMissionClearRewardJson))
            {
                var rewardAppData = MiniJsonData.Deserialize(allMissionClearRewardJson);
                if (rewardAppData.IsArray)
                {
                    foreach (AppData data in rewardAppData)
                    {
                        var item = new ItemApiData(data);
                        allMissionClearReward.Add(item);
                    }
                }
                else
                {
                    foreach (KeyValuePair<object, object> pair in rewardAppData)
                    {
                        var item = new ItemApiData(pair.Value as AppData);
                        allMissionClearReward.Add(item);
                    }
                }
            }
        }

        {
            // This block follows the same steps for the all-area reward. The braces give each
            // block its own scope, so both can reuse the local name rewardAppData.
            var allAreaClearRewardJson = (string)appData["all_area_clear_reward"];  // JSON形式
            allAreaClearReward = new List<ItemApiData>();
            if (!string.IsNullOrEmpty(allAreaClearRewardJson))
            {
                var rewardAppData = MiniJsonData.Deserialize(allAreaClearRewardJson);
                if (rewardAppData.IsArray)
                {
                    foreach (AppData data in rewardAppData)
                    {
                        var item = new ItemApiData(data);
                        allAreaClearReward.Add(item);
                    }
                }
                else
                {
                    foreach (KeyValuePair<object, object> pair in rewardAppData)
                    {
                        var item = new ItemApiData(pair.Value as AppData);
                        allAreaClearReward.Add(item);
                    }
                }
            }
        }
    }
}
