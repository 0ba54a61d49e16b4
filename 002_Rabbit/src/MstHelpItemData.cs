/// <summary>
/// Wraps one help entry row and reads every field from the kept AppData on each access, so a column
/// of the wrong type only fails when that property is read. helpId links the entry to a help
/// category, and modalType, text, imageUrl and html supply its display content.
/// </summary>
public class MstHelpItemData
{
	public MstHelpItemData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	public int helpItemId
	{
		get
		{
			return (int)this.appData["help_item_id"];
		}
	}

	public int helpId
	{
		get
		{
			return (int)this.appData["help_id"];
		}
	}

	public string title
	{
		get
		{
			return (string)this.appData["title"];
		}
	}

	public int modalType
	{
		get
		{
			return (int)this.appData["modal_type"];
		}
	}

	public string text
	{
		get
		{
			return (string)this.appData["text"];
		}
	}

	public string imageUrl
	{
		get
		{
			return (string)this.appData["image_url"];
		}
	}

	public string html
	{
		get
		{
			return (string)this.appData["html"];
		}
	}
}
