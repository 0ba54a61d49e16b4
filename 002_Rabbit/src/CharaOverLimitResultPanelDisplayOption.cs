/// <summary>
/// Options for the over-limit result panel. It sets its own panel id and the title looked up by it,
/// and reports the back button as inactive.
/// </summary>
public class CharaOverLimitResultPanelDisplayOption : PanelDisplayOption
{
	public CharaOverLimitResultPanelDisplayOption() : base()
	{
	}

	public CharaOverLimitResultPanelDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_RESULT; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}
     
    public override bool ActiveBackButton
    {
        get { return false; }
    }
}
