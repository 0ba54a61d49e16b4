/*
 * Keeps one lazily created shared instance holding a list of conversion pairs, which SetData
 * replaces from the "user_convert_items" entry of server data. Both lookups scan the pairs in list
 * order and take the first whose BeforeItem has the same dropType, itemId and itemQuantity as the
 * given item. GetConvertedItem returns that pair's AfterItem or the given item unchanged, and
 * GetConvertItemData returns the pair or null.
 */
using System.Collections.Generic;

/// <summary>
/// UR変換アイテム管理
/// </summary>
public class ConvertItemManager 
{
    private static ConvertItemManager _instance;
    private List<ConvertItemData> itemDataList = new List<ConvertItemData>();

    private ConvertItemManager()
    {        
    }

    public static ConvertItemManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ConvertItemManager();
            }
            return _instance;
        }
    }

    public void SetData(AppData _appData)
    {
        // Clearing first means a response without the key leaves no pairs, rather than keeping
        // those of an earlier call.
        itemDataList.Clear();
        if (!_appData.ContainsKey("user_convert_items"))
        {
            return;
        }

        foreach(AppData item in _appData["user_convert_items"])
        {
            itemDataList.Add(new ConvertItemData(item));
        }
    }

    /// <summary>
    /// 変換するアイテムを返す
    /// </summary>
    public ItemApiData GetConvertedItem(ItemApiData _item)
    {
        ItemApiData retItem = _item;
        for(int i=0; i< itemDataList.Count;++i)
        {
            // All three fields must match: an item with quantity 10 does not match a pair whose
            // BeforeItem has quantity 5, even with the same id and drop type.
            if(_item.dropType == itemDataList[i].BeforeItem.dropType
               && _item.itemId == itemDataList[i].BeforeItem.itemId
               && _item.itemQuantity == itemDataList[i].BeforeItem.itemQuantity)
            {
                retItem = itemDataList[i].AfterItem;
                break;
            }
        }

        return retItem;
    }
    /// <summary>
    /// 変換するアイテムを返す
    /// </summary>
    public ConvertItemData GetConvertItemData(ItemApiData _item)
    {
        ConvertItemData retItem = null;
        for(int i=0; i< itemDataList.Count;++i)
        {
            if(_item.dropType == itemDataList[i].BeforeItem.dropType
                && _item.itemId == itemDataList[i].BeforeItem.itemId
                && _item.itemQuantity == itemDataList[i].BeforeItem.itemQuantity)
            {
                retItem = itemDataList[i];
                break;
            }
        }

        return retItem;
    }
    /// <summary>
    /// 先頭のアイテムを返します
    /// </summary>
    public ConvertItemData GetFirstItemData()
    {
        ConvertItemData retItem = null;
        if( itemDataList.Count > 0)
        {
            retItem = itemDataList[0];
        }
        return retItem;
    }
}
