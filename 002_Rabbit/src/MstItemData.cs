/// <summary>
/// Wraps an item master row and reads its id, type, name, comment and rarity from the stored
/// AppData on each access. The nested ITEM_TYPE enum takes its values from APP_DEFINE.DROP_TYPE, so
/// an itemType number can be cast to it and matched against those same drop type values.
/// </summary>
public class MstItemData
{
	/// <summary>
	/// 報酬の種類: the drop type values a reward row carries (ホーム背景/チャット背景, ロビー小物, アバター).
	/// </summary>
	public enum ITEM_TYPE
	{
		BG				= (int)APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG,
		HALL_ITEM		= (int)APP_DEFINE.DROP_TYPE.HALL_ORNAMENT,
		PARTNER_ITEM	= (int)APP_DEFINE.DROP_TYPE.HALL_AVATAR,
	}

	public MstItemData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	public int itemId
	{
		get
		{
			return (int)this.appData["item_id"];
		}
	}

	public int itemType
	{
		get
		{
			return (int)this.appData["item_type"];
		}
	}

	public string name
	{
		get
		{
			return (string)this.appData["name"];
		}
	}

	public string comment
	{
		get
		{
			return (string)this.appData["comment"];
		}
	}

	public int rareValue
	{
		get
		{
			return (int)this.appData["rare_value"];
		}
	}
}
