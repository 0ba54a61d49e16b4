/*
 * Wraps one exchange-item master row held in an AppData. The constructor copies scalar columns
 * into read-only properties, then parses the "need_item_data" JSON into both a drop-type-keyed
 * lookup and the flat itemList. needItemData builds that lookup lazily if it is still null, but
 * the constructor has already run SetNeedItemData, so the getter normally returns the prebuilt
 * dictionary. isShow and isUnlimited derive display and limit state from openDate and
 * maxExchangeCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MstEventExchangeItemData
{
    public AppData appData
    {
        get;
        private set;
    }
    public int id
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
    /// 取得するアイテムの種類区分
    /// </summary>
    public int getItemType
    {
        get;
        private set;
    }
    /// <summary>
    /// Casts the raw getItemType without validation, so a value with no matching DROP_TYPE member
    /// is returned as that number unchanged.
    /// </summary>
    public APP_DEFINE.DROP_TYPE getItemDropType
    {
        get
        {
            return (APP_DEFINE.DROP_TYPE)getItemType;
        }
    }
    /// <summary>
    /// 取得するアイテムのID
    /// </summary>
    public int getItemId
    {
        get;
        private set;
    }
    /// <summary>
    /// 取得するアイテムの個数
    /// </summary>
    public int getItemCount
    {
        get;
        private set;
    }
    /// <summary>
    /// 交換上限
    /// 0になっているものは無制限
    /// </summary>
    public int maxExchangeCount
    {
        get;
        private set;
    }
    /// <summary>
    /// 【マイルーム】和菓子配布用フラグ
    /// </summary>
    public bool directFlg
    {
        get;
        private set;
    }
    /// <summary>
    /// オープン日時
    /// </summary>
    public DateTime openDate
    {
        get;
        private set;
    }
    /// <summary>
    /// 報酬獲得に必要なアイテム名称
    /// </summary>
    public string itemName
    {
        get;
        private set;
    }
    /// <summary>
    /// 報酬獲得に必要なアイテム説明文
    /// </summary>
    public string description
    {
        get;
        private set;
    }
    /// <summary>
    /// 限定フラグ
    /// </summary>
    public bool isLimited
    {
        get;
        private set;
    }
    /// <summary>
    /// 無制限フラグ
    /// maxExchangeCount == 0
    /// </summary>
    public bool isUnlimited { get { return (0 >= maxExchangeCount); } }

    /// <summary>
    /// Backing store for needItemData; it is null only until SetNeedItemData first runs, after
    /// which it is an empty or filled dictionary even when the JSON column is missing.
    /// </summary>
    Dictionary<APP_DEFINE.DROP_TYPE, Dictionary<int, ItemApiData>> needItemDataDict;
    /// <summary>
    /// 必要リソース情報
    /// </summary>
    public Dictionary<APP_DEFINE.DROP_TYPE, Dictionary<int, ItemApiData>> needItemData
    {
        get
        {
            if (needItemDataDict == null)
            {
                SetNeedItemData();
            }
            return needItemDataDict;
        }
    }

    /// <summary>
    /// Holds every parsed requirement in source order, regardless of drop type, as SetNeedItemData
    /// appends each entry here as well as to the lookup.
    /// </summary>
    public List<ItemApiData> itemList = new List<ItemApiData>();
    /// <summary>
    /// Resets the lookup, then reads "need_item_data" if present and non-empty, deserializes it,
    /// and accepts either a JSON array or an object whose values are item entries. Each entry is
    /// filed under its dropType and then its itemId, e.g. two entries of one drop type with IDs 5
    /// and 7 give one inner dictionary keyed 5 and 7; a repeated itemId within one drop type makes
    /// Dictionary.Add throw ArgumentException. Any other JSON shape leaves the lookup empty.
    /// </summary>
    void SetNeedItemData()
    {
        needItemDataDict = new Dictionary<APP_DEFINE.DROP_TYPE, Dictionary<int, ItemApiData>>();
        if (appData.ContainsKey("need_item_data"))
        {
            string needItemDataJson = (string)appData["need_item_data"];

            if (0 < needItemDataJson.Length)
            {
                AppData needItemData = MiniJsonData.Deserialize(needItemDataJson);

                ItemApiData itemApiData;

                if (needItemData.IsArray)
                {
                    foreach (AppData itemData in needItemData)
                    {
                        itemApiData = new ItemApiData(itemData);

                        // The inner dictionary for a drop type is created on first sight so later
                        // entries of that type share it.
                        if (!needItemDataDict.ContainsKey(itemApiData.dropType))
                        {
                            needItemDataDict.Add(itemApiData.dropType, new Dictionary<int, ItemApiData>());
                        }
                        needItemDataDict[itemApiData.dropType].Add(itemApiData.itemId, itemApiData);

                        itemList.Add(itemApiData);
                    }
                }
                else if (needItemData.IsMap)
                {

                    foreach (KeyValuePair<object, object> itr in needItemData)
                    {
                        itemApiData = new ItemApiData(itr.Value as AppData);

                        if (!needItemDataDict.ContainsKey(itemApiData.dropType))
                        {
                            needItemDataDict.Add(itemApiData.dropType, new Dictionary<int, ItemApiData>());
                        }
                        needItemDataDict[itemApiData.dropType].Add(itemApiData.itemId, itemApiData);

                        itemList.Add(itemApiData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventExchangeItemData(AppData appData)
    {
        this.appData = appData;

        id = (int)appData["id"];
        eventId = (int)appData["event_id"];
        getItemType = (int)appData["get_item_type"];
        getItemId = (int)appData["get_item_id"];
        getItemCount = (int)appData["get_item_count"];
        // Any nonzero direct_flg counts as true, not only 1.
        directFlg = (int)appData["direct_flg"] != 0;
        maxExchangeCount = (int)appData["max_exchange_count"];
        openDate = (DateTime)appData["open_date"];
        // These three columns are set through a callback instead of a direct cast, so each keeps
        // its default (null or false) unless GetData invokes the callback.
        appData.GetData("item_name", delegate (AppData val) { itemName = (string)val; });
        appData.GetData("description", delegate (AppData val) { description = (string)val; });
        appData.GetData("limited_flg", delegate (AppData val) { isLimited = (int)val != 0; });

        // Builds the requirement lookup eagerly, so needItemData is already non-null before any
        // caller reads it.
        SetNeedItemData();
    }

    /// <summary>
    /// 表示判定
    /// </summary>
    /// <returns>true:表示対象、false::非表示対象</returns>
    public bool isShow
    {
        get
        {
            return AppDateTime.IsPast(openDate);
        }
    }
}
