/*
 * Describes one login bonus entry and the rewards it grants. The constructor turns the row into a
 * list of ItemApiData. When an item_data column is present, its JSON gives one item per array
 * element or per map value. Without that column, the row itself becomes the single item, and the
 * overridden item properties report the first list entry.
 */
using System.Collections.Generic;

public class MstLoginBonusData : ItemApiData
{
	public MstLoginBonusData(AppData appData) : base(appData)
	{
		this.itemDataList = new List<ItemApiData>();
		bool hasItemData = this.appData.ContainsKey("item_data");
		if (hasItemData)
		{
			// item_data holds a JSON string that is parsed here. Any shape other than an array or
			// a map leaves the list empty.
			AppData itemData = MiniJsonData.Deserialize((string)this.appData["item_data"]);
			bool isArray = itemData.IsArray;
			if (isArray)
			{
				foreach (object obj in itemData)
				{
					AppData element = (AppData)obj;
					ItemApiData item = new ItemApiData(element);
					this.itemDataList.Add(item);
				}
			}
			else
			{
				bool isMap = itemData.IsMap;
				if (isMap)
				{
					foreach (KeyValuePair<object, object> keyValuePair in itemData)
					{
						// Map keys are dropped, and items follow the map's enumeration order.
						ItemApiData mapItem = new ItemApiData(keyValuePair.Value as AppData);
						this.itemDataList.Add(mapItem);
					}
				}
			}
		}
		else
		{
			ItemApiData singleItem = new ItemApiData(this.appData);
			this.itemDataList.Add(singleItem);
		}
	}

	public int loginBonusId
	{
		get
		{
			return (int)this.appData["login_bonus_id"];
		}
	}

	public string yyyymm
	{
		get
		{
			return (string)this.appData["yyyymm"];
		}
	}

	public int no
	{
		get
		{
			return (int)this.appData["no"];
		}
	}

	public override int itemId
	{
		get
		{
			// Throws ArgumentOutOfRangeException when the list is empty, for example when
			// item_data is an empty JSON array.
			return this.itemDataList[0].itemId;
		}
	}

	public override int itemType
	{
		get
		{
			return this.itemDataList[0].itemType;
		}
	}

	public override int itemQuantity
	{
		get
		{
			return this.itemDataList[0].itemQuantity;
		}
	}

	public List<ItemApiData> itemDataList { get; protected set; }

	public int loginBonusTextId
	{
		get
		{
			return (int)this.appData["login_bonus_text_id"];
		}
	}
}
