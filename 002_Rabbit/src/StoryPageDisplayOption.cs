/// <summary>
/// Options for the story page: striped background, part-select as the first panel, and an AppData
/// constructor that ignores its argument.
/// </summary>
public class StoryPageDisplayOption : PageDisplayOption
{
	public StoryPageDisplayOption()
	{
	}

	public StoryPageDisplayOption(AppData appData)
	{
	}

	#region デフォルト項目

	public override APP_DEFINE.PAGE_ID PageId
	{
		get
		{
			return APP_DEFINE.PAGE_ID.STORY;
		}
	}

	public override PanelDisplayOption FirstPanelDisplayOption
	{
		get
		{
			return new PartSelectPanelDisplayOption();
		}
	}

	public override APP_DEFINE.BG_TYPE BgType
	{
		get
		{
			return APP_DEFINE.BG_TYPE.STRIPE_BULE;
		}
	}

	#endregion デフォルト項目
}
