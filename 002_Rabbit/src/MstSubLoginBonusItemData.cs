/*
 * Reads one reward-slot row and decodes its item_data JSON into a list of ItemApiData. The JSON
 * may be an array of items or an object whose values are items. The id columns are copied into
 * readonly fields in the constructor.
 */
using System.Collections.Generic;

public class MstSubLoginBonusItemData
{
    private readonly int _id;
    private readonly int _subLoginBonusId;
    private readonly int _no;
    private readonly int _gridNo;
    private readonly List<ItemApiData> _itemApiDataList;

    public MstSubLoginBonusItemData(AppData appData)
    {
        _id = (int)appData[ "id" ];
        _subLoginBonusId = (int)appData[ "sub_login_bonus_id" ];
        _no = (int)appData[ "no" ];
        _gridNo = (int)appData[ "grid_no" ];
        _itemApiDataList = new List<ItemApiData>();
        // Without item_data the list stays empty.
        if (appData.ContainsKey("item_data"))
        {
            var appItemDataJson = MiniJsonData.Deserialize((string)appData["item_data"]);
            ItemApiData itemData;
            if (appItemDataJson.IsArray)
            {
                foreach(AppData i in appItemDataJson)
                {
                    itemData = new ItemApiData(i);
                    _itemApiDataList.Add(itemData);
                }
            }
            else if (appItemDataJson.IsMap)
            {
                // For a JSON object the keys are dropped, and only the values become items, in the
                // map's enumeration order.
                foreach(KeyValuePair<object, object> map in appItemDataJson)
                {
                    // The as cast yields null for a value that is not AppData, and that null is
                    // passed to ItemApiData.
                    itemData = new ItemApiData(map.Value as AppData);
                    _itemApiDataList.Add(itemData);
                }
            }
        }
    }

    public int Id { get { return _id; } }
    public int SubLoginBonusId { get { return  _subLoginBonusId; } }
    public int No { get { return  _no; } }
    public int GridNo { get { return  _gridNo; } }
    /// <summary>
    /// Returns only the first item; with an empty list this throws ArgumentOutOfRangeException.
    /// </summary>
    public ItemApiData ItemData { get { return _itemApiDataList[0]; } }
    public List<ItemApiData> ItemApiDataList { get { return _itemApiDataList; }}
}
