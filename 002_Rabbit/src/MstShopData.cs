/*
 * Wraps one shop row. The two item lists are parsed once at construction from the item_data and
 * bonus_item_data strings. Every other column is read from the stored row on each property access,
 * with a direct cast. isLock starts false and is a public field that callers may change.
 */
using System.Collections.Generic;

/// <summary>
/// マスタデータショップに関するデータクラス
/// </summary>
public class MstShopData
{
	public readonly List<ItemApiData> BonusItemData;

	public readonly List<ItemApiData> ItemData;

	public AppData appData { get; protected set; }

	public int shopId
	{
		// These getters hold no copies, so they always reflect the current appData and cast again
		// on every call.
		get { return (int)appData["shop_id"]; }
	}

	public int osType
	{
		get { return (int)appData["os_type"]; }
	}

	public int platformType
	{
		get { return (int)appData["platform_type"]; }
	}

	public string itemName
	{
		get { return (string)appData["item_name"]; }
	}

	public string itemPriceName
	{
		get { return (string)appData["item_price_name"]; }
	}

	public string itemQuantityName
	{
		get { return (string)appData["item_quantity_name"]; }
	}

	public string productionId
	{
		get { return (string)appData["production_id"]; }
	}

	public int priority
	{
		get { return (int)appData["priority"]; }
	}

	public string startDate
	{
		get { return (string)appData["start_date"]; }
	}

	public string endDate
	{
		get { return (string)appData["end_date"]; }
	}

	public int imageId
	{
		get { return (int)appData["image_id"]; }
	}

	public int maxBonusCount
	{
		get { return (int)appData["max_bonus_count"]; }
	}

	public bool isLock;

	public MstShopData(AppData appData)
	{
		this.appData = appData;
		isLock = false;

		this.ItemData = ItemApiData.CreateItemApiDataInJson((string)appData["item_data"]);
		this.BonusItemData = ItemApiData.CreateItemApiDataInJson((string)appData["bonus_item_data"]);
	}
}
