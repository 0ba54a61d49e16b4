/*
 * Holds two multi-catalog records whose fields are copied out of AppData in their constructors: a
 * character entry and an item entry with a close date. The character constructor parses
 * additional_item JSON into ItemApiData objects. It then drops each hall-avatar entry whose item
 * id equals the avatar item of this entry's character, or of any character or secret character
 * listed in the same additional items. Building a character entry therefore needs Cache.mst.chara
 * to already hold CharaId and every listed character.
 */
using System.Collections.Generic;

public class MstMultiCatalogCharaData
{
	public int Id { get; private set; }
	public string Name { get; private set; }
    public int ItemId { get; private set; }
    public int CharaId { get; private set; }
    public int Lv { get; private set; }
	public List<ItemApiData> AdditionalItem { get; private set; }
    public bool IsSecret { get; private set; }

	public MstMultiCatalogCharaData(AppData _appData)
	{
		Id = (int)_appData["multi_catalog_chara_id"];
		Name = (string)_appData["name"];
        ItemId = (int)_appData["item_id"];
        CharaId = (int)_appData["chara_id"];
        Lv = (int)_appData["lv"];
        // Any positive secret_flg makes the entry secret; zero or a negative value does not.
        IsSecret = (int)_appData["secret_flg"] > 0;

		// AdditionalItem stays an empty list when additional_item is null or empty.
		AdditionalItem = new List<ItemApiData>();
		string jsonString = (string)_appData["additional_item"];
		if (!string.IsNullOrEmpty(jsonString))
		{
			var itemList = new List<ItemApiData>();
			var charaList = new List<ItemApiData>();
            var avatarList = new List<ItemApiData>();
			AppData jsonData = MiniJsonData.Deserialize(jsonString);
			if (jsonData.IsArray)
			{
				foreach (AppData tmp in jsonData)
				{
					var tmpData = new ItemApiData(tmp);
					itemList.Add(tmpData);
					if (tmpData.dropType == APP_DEFINE.DROP_TYPE.CHARA || tmpData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA)
					{
						charaList.Add(tmpData);
                    }
                    else if (tmpData.dropType == APP_DEFINE.DROP_TYPE.HALL_AVATAR)
					{
                        avatarList.Add(tmpData);
                    }
				}
			}
			else if (jsonData.IsMap)
			{
				foreach (KeyValuePair<object, object> tmpPair in jsonData)
				{
					var tmp = (AppData)tmpPair.Value;
					var tmpData = new ItemApiData(tmp);
					itemList.Add(tmpData);
					if (tmpData.dropType == APP_DEFINE.DROP_TYPE.CHARA || tmpData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA)
					{
						charaList.Add(tmpData);
					}
                    else if (tmpData.dropType == APP_DEFINE.DROP_TYPE.HALL_AVATAR)
					{
                        avatarList.Add(tmpData);
                    }
				}
			}

			// Example: if CharaId's style has avatar item 500, an avatar entry with itemId 500 is
			// removed. An avatar entry with itemId 501 is removed only if some listed character's
			// style has avatarItemId 501.
			for (int x = 0; x < avatarList.Count; x++)
			{
				if (Cache.mst.chara[CharaId].mstCharaStyle.avatarItemId == avatarList[x].itemId)
				{
					itemList.Remove(avatarList[x]);
				}
				else
				{
					for (int y = 0; y < charaList.Count; y++)
					{
						// Each listed character's itemId is used as the key into Cache.mst.chara.
						if (Cache.mst.chara[charaList[y].itemId].mstCharaStyle.avatarItemId == avatarList[x].itemId)
						{
							itemList.Remove(avatarList[x]);
						}
					}
				}
			}
            AdditionalItem = itemList;
		}
	}
}

public class MstMultiCatalogItemData
{
	public int ItemId { get; private set; }
	public string Name { get; private set; }
	public System.DateTime CloseDate { get; private set; }

	public MstMultiCatalogItemData(AppData _appData)
	{
		ItemId = (int)_appData["item_id"];
		Name = (string)_appData["name"];
		CloseDate = (System.DateTime)_appData["close_date"];
	}
}
