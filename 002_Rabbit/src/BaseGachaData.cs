/*
 * Wraps one gacha definition record held in appData and exposes its fields as typed read-only
 * properties, casting the stored value again on every read instead of caching it. Most properties
 * index appData with no key check. Only gachaType, coin, maxGachaCount and multipleMaxGachaCount
 * test for their key and fall back to a default value. The constructor is where the real work
 * happens: it parses the JSON strings in bonus_item_data and multiple_bonus_item_data into lists
 * of ItemApiData. Each list stays null when its key is absent and is empty when the string is
 * empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseGachaData : ItemApiData {
    /// <summary>
    /// Plain accessors like this one read appData with no ContainsKey test, so the record must
    /// carry the key before the property is read.
    /// </summary>
    public int gachaId { get { return (int)this.appData["gacha_id"]; } }
    public int gachaGroupId { get { return (int)this.appData["gacha_group_id"]; } }
    public int gachaCharaDataId { get { return (int)this.appData["gacha_chara_data_id"]; } }
    public int gachaModalBannerId { get { return (int)this.appData["gacha_modal_banner_id"]; } }
    public int gachaPanelId { get { return (int)this.appData["gacha_panel_id"]; } }
    public string name { get { return (string)this.appData["name"]; } }
    public string description { get { return (string)this.appData["description"]; } }
    public int sceneIds { get { return (int)this.appData["scene_ids"]; } }
    public APP_DEFINE.GACHA.GACHA_TYPE gachaType
    {
        get
        {
            // gacha_type is optional; without it the type is NONE, so callers can branch on NONE
            // instead of guarding the read.
            if (this.appData.ContainsKey("gacha_type"))
            {
                return UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_TYPE>((int)this.appData["gacha_type"]);
            }
            else
            {
                return APP_DEFINE.GACHA.GACHA_TYPE.NONE;
            }
        }
    }
    public APP_DEFINE.CARD.RARE bandType { get { return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.RARE>((int)this.appData["band_type"]); } }
    public int coin
    {
        get
        {
            // item_quantity takes precedence over coin: a record holding both returns
            // item_quantity, and one holding neither returns 0 as the price.
            if (this.appData.ContainsKey("item_quantity")) return (int)this.appData["item_quantity"];
            if (this.appData.ContainsKey("coin")) return (int)this.appData["coin"];
            else return 0;
        }
    }
    /// 最大ガチャ数(-1は制限なし)
    public int maxGachaCount
    {
        get
        {
            // A missing key is reported as -1, the same value the comment above uses for no limit,
            // so absent and unlimited look the same to callers.
            if (!this.appData.ContainsKey("max_gacha_count"))return -1;
            return (int)this.appData["max_gacha_count"];
        }
    }
    /// 最大10連ガチャ数(-1は制限なし)
    public int multipleMaxGachaCount
    {
        get
        {
            // Same rule as maxGachaCount: a missing key reads as -1, meaning no limit on
            // multi-draws.
            if (!this.appData.ContainsKey("multiple_max_gacha_count"))return -1;
            return (int)this.appData["multiple_max_gacha_count"];
        }
    }
    /// 割引の種類:ガチャコインが１０回分安くなる等
    public int firstSaleType { get { return (int)this.appData["first_sale_type"]; } }
    /// 割引の値段（コインなら値段そのものが入る)
    public int firstSaleCoin { get { return (int)this.appData["first_sale_coin"]; } }
    /// 割引のセット数（ガチャコイン10回分安くなるとか）
    public int firstSaleCount { get { return (int)this.appData["first_sale_count"]; } }
    /// 10連ガチャ：clientのみ
    public string multipleName { get { return (string)this.appData["multiple_name"]; } }
    /// 10連ガチャ：clientのみ
    public string multipleDescription { get { return (string)this.appData["multiple_description"]; } }
    /// 10連ガチャ：clientのみ
    public string multipleSceneIds { get { return (string)this.appData["multiple_scene_ids"]; } }
    /// 10連ガチャ：消費ガチャコイン
    public int multipleCoin { get { return (int)this.appData["multiple_coin"]; } }
    /// 10連ガチャ：ガチャ回数
    public int multipleCount { get { return (int)this.appData["multiple_count"]; } }
    /// 10連ガチャ：clientのみ
    public int multipleRareCount { get { return (int)this.appData["multiple_rare_count"]; } }
    /// 10連ガチャ：clientのみtype:NULLなら埋めてください。
    public int multipleRareGachaCharaDataId { get { return (int)this.appData["multiple_rare_gacha_chara_data_id"]; } }
    /// 10連ガチャ：割引の種類:ガチャコインが１０回分安くなる等
    public int multipleSaleType { get { return (int)this.appData["multiple_sale_type"]; } }
    /// 10連ガチャ：割引の値段（コインなら値段そのものが入る)
    public int multipleSaleCoin { get { return (int)this.appData["multiple_sale_coin"]; } }
    /// 10連ガチャ：割引のセット数（ガチャコイン10回分安くなるとか）
    public int multipleSaleCount { get { return (int)this.appData["multiple_sale_count"]; } }
    /// 有効期間：clientのみ [utime]
    public DateTime startDate { get { return (DateTime)this.appData["start_date"]; } }
    /// 有効期間：clientのみ [utime]
    public DateTime endDate { get { return (DateTime)this.appData["end_date"]; } }
    /// ボーナス期間：clientのみ[yyyy-MM-dd HH:mm:ss]
    public string bonusStartDate { get { return (string)this.appData["bonus_start_date"]; } }
    /// ボーナス期間：clientのみ[yyyy-MM-dd HH:mm:ss]
    public string bonusEndDate { get { return (string)this.appData["bonus_end_date"]; } }
    /// clientのみ
    public int bonusRewardId { get { return (int)this.appData["bonus_reward_id"]; } }
    /// clientのみ
    public int multipleBonusRewardId { get { return (int)this.appData["multiple_bonus_reward_id"]; } }
    /// clientのみ
    public int viewRareId { get { return (int)this.appData["view_rare_id"]; } }
    
    /// <summary>
    /// Set only by the constructor. It is null when the record has no bonus_item_data key, so
    /// callers must test for null as well as for an empty list.
    /// </summary>
    public List<ItemApiData> bonusItemDataList { get; protected set; }
    /// <summary>
    /// Built the same way as bonusItemDataList, but from multiple_bonus_item_data. It is likewise
    /// null when that key is absent.
    /// </summary>
    public List<ItemApiData> multipleBonusItemDataList { get; protected set; }

    /// <summary>
    /// The two blocks below run the same parse on different keys. Each list is created only when
    /// its key exists, so a null list and an empty list mean different things.
    /// </summary>
    public BaseGachaData(AppData appData) : base(appData) {
        if (this.appData.ContainsKey("bonus_item_data"))
        {
            bonusItemDataList = new List<ItemApiData>();
            // The value is stored as JSON text, not as a parsed structure, so it is cast to string
            // before its length is checked.
            var bonusItemDataValue = (string)this.appData["bonus_item_data"];
            // An empty string means there are no bonus items: the list is kept as an empty list
            // and the parser is not called.
            if(0 < bonusItemDataValue.Length)
            {
                // The payload may be a JSON array of item objects or an object whose values are
                // item objects. Both shapes end up in one flat list, in enumeration order. Any
                // other shape leaves the list empty.
                var wkList = MiniJsonData.Deserialize((string)this.appData["bonus_item_data"]);
                ItemApiData bonusItemData;
                if (wkList.IsArray)
                {
                    foreach (AppData wkData in wkList)
                    {
                        bonusItemData = new ItemApiData(wkData);
                        this.bonusItemDataList.Add(bonusItemData);
                    }
                }
                else if (wkList.IsMap)
                {
                    foreach (KeyValuePair<object, object> data in wkList)
                    {
                        // For the map shape the keys are dropped and only the values become items.
                        // For example, {"a":{…},"b":{…}} gives two entries.
                        bonusItemData = new ItemApiData(data.Value as AppData);
                        this.bonusItemDataList.Add(bonusItemData);
                    }
                }
            }
            else
            {
                this.bonusItemDataList.Clear();
            }
        }
        // Same parse as the block above, applied to the bonus items of the multi-draw.
        if (this.appData.ContainsKey("multiple_bonus_item_data"))
        {
            multipleBonusItemDataList = new List<ItemApiData>();
            var multipleBonusItemDataValue = (string)this.appData["multiple_bonus_item_data"];
            if(0 < multipleBonusItemDataValue.Length)
            {
                var wkList = MiniJsonData.Deserialize((string)this.appData["multiple_bonus_item_data"]);
                ItemApiData bonusItemData;
                if (wkList.IsArray)
                {
                    foreach (AppData wkData in wkList)
                    {
                        bonusItemData = new ItemApiData(wkData);
                        this.multipleBonusItemDataList.Add(bonusItemData);
                    }
                }
                else if (wkList.IsMap)
                {
                    foreach (KeyValuePair<object, object> data in wkList)
                    {
                        bonusItemData = new ItemApiData(data.Value as AppData);
                        this.multipleBonusItemDataList.Add(bonusItemData);
                    }
                }
            }
            else
            {
                this.multipleBonusItemDataList.Clear();
            }
        }
    }
}
