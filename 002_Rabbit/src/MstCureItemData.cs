/// <summary>
/// ライフ回復アイテムの情報を扱うマスタ
/// </summary>
public class MstCureItemData
{
	/// <summary>
	/// Type fields go through ConvertEnumVaule, so the stored integers must match the
	/// CURE_ITEM_TYPE and CURE_TYPE enums.
	/// </summary>
	public MstCureItemData(AppData appData)
	{
		itemId = (int)appData["item_id"];
		itemName = (string)appData["name"];
		description = (string)appData["description"];
		itemType = UtilComponent.ConvertEnumVaule<APP_DEFINE.ITEM.CURE_ITEM_TYPE>((int)appData["item_type"]);
		cureType = UtilComponent.ConvertEnumVaule<APP_DEFINE.ITEM.CURE_TYPE>((int)appData["cure_type"]);
		cureValue = (int)appData["cure_value"];
		// Read as a plain integer with no null handling, so the record must always carry event_id.
		eventId = (int)appData["event_id"];
	}

	/// <summary>
	/// ライフ回復アイテムID
	/// </summary>
	public int itemId { get; private set; }

	/// <summary>
	/// ライフ回復アイテムの名称
	/// </summary>
	public string itemName { get; private set; }

	/// <summary>
	/// ライフ回復アイテムの説明
	/// </summary>
	public string description { get; private set; }

	/// <summary>
	/// ライフ回復アイテムの分類
	/// </summary>
	public APP_DEFINE.ITEM.CURE_ITEM_TYPE itemType { get; private set; }

	/// <summary>
	/// ライフの回復種別
	/// </summary>
	public APP_DEFINE.ITEM.CURE_TYPE cureType { get; private set; }
	
	/// <summary>
	/// ライフ回復量
	/// </summary>
	public int cureValue { get; private set; }

	/// <summary>
	/// イベントID
	/// </summary>
	public int eventId { get; private set; }
}
