/// <summary>
/// Item master row; each property casts its appData value on every read.
/// </summary>
public class MstItemData
{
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
