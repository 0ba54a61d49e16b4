/*
 * Turns a growth board grid reward row's clear_reward JSON into three character status gains, a
 * profile comment text and reward items grouped by item type. The Is... queries and GetReward
 * answer from that parsed state. Most of them look only at the first group and its first item. The
 * comment and background lookups go through Cache.mst, so that master data must be loaded before
 * these objects are built or queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// モジュールマスタ
/// </summary>
public class MstGrowthBoardGridRewardData
{
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public MstGrowthBoardGridRewardData(AppData appData)
    {
        this.grid_reward_id = (int)appData["grid_reward_id"];
        this.reward_text = (string)appData["reward_text"];
        this.reward_sub_text = (string)appData["reward_sub_text"];
        // Defaults are set before the early return, so a row without clear_reward still has zero
        // gains, an empty comment and an empty, non-null reward map.
        this.chara_status_up_shout = 0;
        this.chara_status_up_beat = 0;
        this.chara_status_up_melody = 0;
        this.profile_comment = string.Empty;
        this.clear_reward_dic = new Dictionary<int, List<ItemApiData>>();

        var strJson = (string)appData["clear_reward"];
        if (string.IsNullOrEmpty(strJson))
        {
            return;
        }

        var deserialize = MiniJsonData.Deserialize(strJson);

        // Each of shout, beat and melody is read only when its key is present; missing keys keep
        // the value 0.
        if (deserialize.ContainsKey("chara_status_up"))
        {
            var status = deserialize["chara_status_up"];

            if (status.ContainsKey("shout"))
            {
                this.chara_status_up_shout = (int)status["shout"];
            }
            if (status.ContainsKey("beat"))
            {
                this.chara_status_up_beat = (int)status["beat"];
            }
            if (status.ContainsKey("melody"))
            {
                this.chara_status_up_melody = (int)status["melody"];
            }
        }

        if (deserialize.ContainsKey("profile_comment_id"))
        {
            // The comment id is resolved to its text right away through
            // Cache.mst.charaProfileComment, and only the text is kept.
            var comment_id = (int)deserialize["profile_comment_id"];
            this.profile_comment = Cache.mst.charaProfileComment[comment_id].comment;
        }

        if (deserialize.ContainsKey("reward"))
        {
            var reward = deserialize["reward"];

            // Items are grouped by itemType, keeping JSON order within each group. Example: two
            // items of type 3 and one of type 5 give {3: [a, b], 5: [c]}.
            foreach (var item in reward)
            {
                var itemData = new ItemApiData(item as AppData);
                if (!this.clear_reward_dic.ContainsKey(itemData.itemType))
                {
                    this.clear_reward_dic.Add(itemData.itemType, new List<ItemApiData>());
                }

                this.clear_reward_dic[itemData.itemType].Add(itemData);
            }
        }

    }

    public int grid_reward_id { private set; get; }
    public int chara_status_up_shout { private set; get; }
    public int chara_status_up_beat { private set; get; }
    public int chara_status_up_melody { private set; get; }
    public string profile_comment { private set; get; }
    public Dictionary<int, List<ItemApiData>> clear_reward_dic { private set; get; }
    public string reward_text { private set; get; }
    public string reward_sub_text { private set; get; }

    /// <summary>
    /// True when any of the three gains is non-zero, including negative values.
    /// </summary>
    public bool IsStatusUp()
    {
        return !(
            this.chara_status_up_beat.Equals(0)
            && this.chara_status_up_melody.Equals(0)
            && this.chara_status_up_shout.Equals(0));
    }

    public bool IsProfile()
    {
        return !(string.IsNullOrEmpty(this.profile_comment));
    }

    public bool IsHomeBg()
    {
        if (this.clear_reward_dic.Count.Equals(0))
        {
            return false;
        }

        // First() takes whichever group the dictionary enumerates first, and only that group's
        // first item is checked.
        var itemType = this.clear_reward_dic.First().Key;
        var itemData = this.clear_reward_dic.First().Value[0];

        if (itemType.Equals((int)MstItemData.ITEM_TYPE.BG))
        {
            // Single throws unless exactly one background entry matches the item id, so each BG
            // reward needs exactly one background master entry.
            var mstBg = Cache.mst.BackgroundData.Single(val => val.Value.BackgroundId.Equals(itemData.itemId));
            return mstBg.Value.BackgroundType.Equals((int)APP_DEFINE.BACKGROUND.BACKGROUND_TYPE.HOME);
        }

        return false;
    }

    public bool IsRabbitChatBg()
    {
        if (this.clear_reward_dic.Count.Equals(0))
        {
            return false;
        }

        var itemType = this.clear_reward_dic.First().Key;
        var itemData = this.clear_reward_dic.First().Value[0];

        if (itemType.Equals((int)MstItemData.ITEM_TYPE.BG))
        {
            var mstBg = Cache.mst.BackgroundData.Single(val => val.Value.BackgroundId.Equals(itemData.itemId));
            return mstBg.Value.BackgroundType.Equals((int)APP_DEFINE.BACKGROUND.BACKGROUND_TYPE.RAPBIT_CHAT);
        }

        return false;
    }

    /// <summary>
    /// True only when the first group's type is HALL_ITEM or PARTNER_ITEM; the other groups are not
    /// examined.
    /// </summary>
    public bool IsHallItem()
    {
        if (this.clear_reward_dic.Count.Equals(0))
        {
            return false;
        }

        var itemType = this.clear_reward_dic.First().Key;
        return itemType.Equals((int)MstItemData.ITEM_TYPE.HALL_ITEM)
            || itemType.Equals((int)MstItemData.ITEM_TYPE.PARTNER_ITEM);
    }

    /// <summary>
    /// Returns null when there are no rewards. Otherwise it returns the first item of the first
    /// group, the same item the background checks inspect.
    /// </summary>
    public ItemApiData GetReward()
    {
        if (this.clear_reward_dic.Count.Equals(0))
        {
            return null;
        }

        return this.clear_reward_dic.First().Value[0];
    }
}
