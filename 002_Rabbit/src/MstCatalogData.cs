/*
 * Holds one catalog row whose item_data column is JSON text. The constructor deserializes it with
 * MiniJsonData and wraps each entry as a MstCatalogItemData, keeping them in the same order.
 */
using System.Collections.Generic;
using System;
using System.Linq;

public class MstCatalogData
{
    private readonly Int32 _itemId;
    private readonly List<MstCatalogItemData> _itemData;
    private readonly Int32 _itemDisplayFlg;

    public MstCatalogData(AppData appData)
    {
        _itemId = (Int32)appData["item_id"];
        _itemData = new List<MstCatalogItemData>();
        _itemDisplayFlg = (Int32)appData["item_display_flg"];

        AppData catalogList = MiniJsonData.Deserialize((String)appData["item_data"]);
        foreach (AppData catalog in catalogList)
        {
            _itemData.Add(new MstCatalogItemData(catalog));
        }
    }

    public Int32 ItemId
    {
        get { return _itemId; }
    }

    public List<MstCatalogItemData> ItemData
    {
        get { return _itemData; }
    }

    public Boolean ItemDisplayFlg
    {
        // Any non-zero item_display_flg reads as true, not only 1.
        get { return _itemDisplayFlg == 0 ? false : true; }
    }

    /// <summary>
    /// セット商品が含まれているか
    /// </summary>
    /// <returns></returns>
    public Boolean IsContainsSet()
    {
        // An empty item list gives false.
        return _itemData.Any(e => e.IsSetItem);
    }
}
