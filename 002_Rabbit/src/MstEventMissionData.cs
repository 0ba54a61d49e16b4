/*
 * Holds one event's mission master settings: its event ID, two flags compared with 1, and the
 * "all_clear_reward" JSON parsed into a list of ItemApiData at construction.
 */
using System.Collections.Generic;

public class MstEventMissionData
{
    public AppData appData
    {
        get;
        protected set;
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
    /// ストーリーフラグ
    /// </summary>
    public bool isStoryFlg
    {
        get;
        private set;
    }

    /// <summary>
    /// 全クリア報酬
    /// </summary>
    public List<ItemApiData> allClearReward
    {
        get;
        private set;
    }

    /// <summary>
    /// 別AssetBundle管理フラグ
    /// </summary>
    public bool isSeparateAssetBundle
    {
        get;
        private set;
    }

    public MstEventMissionData(AppData appData)
    {
        this.appData = appData;

        eventId = (int)appData["event_id"];
        // story_flg and separate_asset_bundle_flg are true only when exactly 1; any other value,
        // including 2, gives false.
        isStoryFlg = (int)appData["story_flg"] == 1;
        isSeparateAssetBundle = (int)appData["separate_asset_bundle_flg"] == 1;

        var allClearRewardJson = (string)appData["all_clear_reward"];
        // allClearReward is never null; it stays empty for a null or empty column.
        allClearReward = new List<ItemApiData>();

        if (!string.IsNullOrEmpty(allClearRewardJson))
        {
            AppData itemList = MiniJsonData.Deserialize(allClearRewardJson);

            ItemApiData itemApiData;

            // Accepts a JSON array of item objects or an object whose values are item objects; any
            // other shape leaves the list empty.
            if (itemList.IsArray)
            {
                foreach (AppData itemData in itemList)
                {
                    itemApiData = new ItemApiData(itemData);
                    allClearReward.Add(itemApiData);
                }
            }
            else if (itemList.IsMap)
            {

                foreach (KeyValuePair<object, object> itr in itemList)
                {
                    // A map value that is not an AppData reaches ItemApiData as null.
                    itemApiData = new ItemApiData(itr.Value as AppData);
                    allClearReward.Add(itemApiData);
                }
            }
            else
            {
                allClearReward.Clear();
            }
        }
    }
}
