/*
 * Holds one loop-event round reward row, parsing its "reward" JSON into a list of ItemApiData at
 * construction.
 */
using System.Collections.Generic;
using UnityEngine;


public class MstEventLoopRewardData
{
    public MstEventLoopRewardData(AppData appData)
    {
        this.Id = (int)appData["id"];
        this.EventId = (int)appData["event_id"];
        this.Round = (int)appData["round"];
        // Only a repeat_flg of exactly 1 sets IsRepeat; 0 or 2 both give false.
        this.IsRepeat = (int)appData["repeat_flg"] == 1;

        string rewardJson = (string)appData["reward"];
        // Reward is always a non-null list, left empty when the JSON string is null or empty.
        this.Reward = new List<ItemApiData>();

        if (!string.IsNullOrEmpty(rewardJson))
        {
            AppData rewardList = MiniJsonData.Deserialize(rewardJson);

            ItemApiData itemApiData;

            // Accepts a JSON array of item objects or an object whose values are item objects,
            // added in enumeration order; any other shape adds nothing.
            if (rewardList.IsArray)
            {
                foreach (AppData itemData in rewardList)
                {
                    itemApiData = new ItemApiData(itemData);
                    this.Reward.Add(itemApiData);
                }
            }
            else if (rewardList.IsMap)
            {

                foreach (KeyValuePair<object, object> itr in rewardList)
                {
                    // A map value that is not an AppData is passed to ItemApiData as null, since
                    // the as cast yields null.
                    itemApiData = new ItemApiData(itr.Value as AppData);
                    this.Reward.Add(itemApiData);
                }
            }
        }
    }

    /// <summary>
    /// ID
    /// </summary>
    public int Id
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントID
    /// </summary>
    public int EventId
    {
        get;
        private set;
    }

    /// <summary>
    /// 周回数
    /// </summary>
    public int Round
    {
        get;
        private set;
    }

    /// <summary>
    /// 報酬
    /// </summary>
    public List<ItemApiData> Reward
    {
        get;
        private set;
    }

    /// <summary>
    /// 継続報酬対象
    /// </summary>
    public bool IsRepeat
    {
        get;
        private set;
    }
}
