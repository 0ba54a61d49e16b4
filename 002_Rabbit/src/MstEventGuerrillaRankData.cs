/*
 * Wraps one guerrilla-rank master row held in an AppData map, copying its ids, rank, name,
 * required score and image paths into read-only properties in the constructor. The reward column
 * holds a JSON string that SetRewardData turns into a list of ItemApiData. It accepts either a
 * JSON array of entries or a JSON object whose values are the entries. The constructor parses
 * rewards eagerly. The reward getter parses again only while the list is still null.
 */
using UnityEngine;
using System.Collections.Generic;

public class MstEventGuerrillaRankData
{
    public AppData appData { get; private set; }
    public int rankId { get; private set; }
    public int eventId { get; private set; }
    public int rank { get; private set; }
    public string rankName { get; private set; }
    public int requireScore { get; private set; }
    /// <summary>
    /// Returns null when the row has no "reward" key, because SetRewardData then leaves the list
    /// unassigned; every read in that case repeats the key check.
    /// </summary>
    public List<ItemApiData> reward
    {
        get
        {
            if(rewardItemDataList == null)
            {
                SetRewardData();
            }
            return rewardItemDataList;
        }
    }
    public string imagePath { get; private set; }
    public string bgImagePath { get; private set; }

    private List<ItemApiData> rewardItemDataList;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MstEventGuerrillaRankData(AppData appData)
    {
        this.appData = appData;
        
        rankId = (int)this.appData["rank_id"];
        eventId = (int)this.appData["event_id"];
        rank = (int)this.appData["rank"];
        rankName = (string)this.appData["rank_name"];
        requireScore = (int)this.appData["require_score"];
        this.imagePath = (string)this.appData["img_path"];
        this.bgImagePath = (string)this.appData["bg_img_path"];
        
        SetRewardData();
    }
    
    /// <summary>
    /// 報酬情報をセット
    /// </summary>
    private void SetRewardData()
    {
        // A missing key leaves rewardItemDataList as it was, while a present but empty string
        // yields an empty list rather than null.
        if(appData.ContainsKey("reward"))
        {
            rewardItemDataList = new List<ItemApiData>();

            string rewardJson = (string)appData["reward"];

            if (0 < rewardJson.Length)
            {
                AppData responseRewardList = MiniJsonData.Deserialize(rewardJson);

                ItemApiData itemApiData;
                // For an array, each element becomes one item; for a map, only the values become
                // items and the keys are ignored; any other JSON shape leaves the list empty.
                if (responseRewardList.IsArray)
                {
                    // 配列だった場合
                    foreach (AppData rewardData in responseRewardList)
                    {
                        itemApiData = new ItemApiData(rewardData);
                        rewardItemDataList.Add(itemApiData);
                    }
                }
                else if (responseRewardList.IsMap)
                {
                    // マップだった場合
                    foreach (KeyValuePair<object, object> pair in responseRewardList)
                    {
                        itemApiData = new ItemApiData(pair.Value as AppData);
                        rewardItemDataList.Add(itemApiData);
                    }
                }
            }
            else
            {
                rewardItemDataList.Clear();
            }
        }
    }
}
