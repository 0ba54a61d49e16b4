/*
 * Wraps a medley mission master row. The constructor reads only the mission id and the three
 * norms: combo, miss and score. Each of the three reward lists is parsed from its own JSON column
 * on first access to comboReward, missReward or scoreReward, and is cached in the matching private
 * field. A missing column makes SetRewardData return null, so that column is checked again on
 * every read. Parsing follows the same array-or-map rules as MstEventMedleyListData.
 */
using UnityEngine;
using System.Collections.Generic;

public class MstEventMedleyMissionData
{
    /// <summary>
    /// Each of these three stays null until its getter first runs and finds the column present.
    /// </summary>
    private List<ItemApiData> comboRewardItemDataList;
    private List<ItemApiData> missRewardItemDataList;
    private List<ItemApiData> scoreRewardItemDataList;

    public AppData appData { get; private set; }
    public int medleyMissionId { get; private set; }
    public int comboNorma { get; private set; }
    public List<ItemApiData> comboReward
    {
        get
        {
            if (comboRewardItemDataList == null)
            {
                comboRewardItemDataList = SetRewardData("combo_reward");
            }
            return comboRewardItemDataList;
        }
    }
    public int missNorma { get; private set; }
    public List<ItemApiData> missReward 
    {
        get
        {
            if (missRewardItemDataList == null)
            {
                missRewardItemDataList = SetRewardData("miss_reward");
            }
            return missRewardItemDataList;
        }
    }
    public int scoreNorma { get; private set; }
    public List<ItemApiData> scoreReward
    {
        get
        {
            if (scoreRewardItemDataList == null)
            {
                scoreRewardItemDataList = SetRewardData("score_reward");
            }
            return scoreRewardItemDataList;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MstEventMedleyMissionData(AppData appData)
    {
        this.appData = appData;
        medleyMissionId = (int)appData["medley_mittion_id"];
        comboNorma = (int)appData["combo_norma"];
        missNorma = (int)appData["miss_norma"];
        scoreNorma = (int)appData["score_norma"];

    }

    /// <summary>
    /// SetRewardData
    /// </summary>
    List<ItemApiData> SetRewardData(string rewardName)
    {
        // Missing column returns null, so the calling getter keeps its field null and retries next
        // time; an empty string returns an empty list, which the getter then caches.
        if (!appData.ContainsKey(rewardName))

        {
            return null;
        }

        List<ItemApiData> returnRewardList = new List<ItemApiData>();

        string rewardJson = (string)appData[rewardName];

        if (0 < rewardJson.Length)
        {
            // Example: '[{...},{...}]' yields two items, and '{"1":{...}}' yields one item built
            // from the value. Other shapes yield an empty list.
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
