/// <summary>
/// Options for the character page. It sets page id CHARA and creates a new
/// CharaTopPanelDisplayOption each time the first panel is requested.
/// </summary>
public class CharaPageDisplayOption : PageDisplayOption
{
	public CharaPageDisplayOption() : base()
	{
	}

	public CharaPageDisplayOption(AppData appData)
	{
	}

	public override APP_DEFINE.PAGE_ID PageId
    {
        get { return APP_DEFINE.PAGE_ID.CHARA; }
    }

	public override PanelDisplayOption FirstPanelDisplayOption
	{
		get { return new CharaTopPanelDisplayOption(); }
	}
}
