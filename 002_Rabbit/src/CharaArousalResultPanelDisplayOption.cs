/// <summary>
/// Options for the arousal result panel. It sets the panel id, looks up the title by that id, and
/// reports the back button as inactive on this screen.
/// </summary>
public class CharaArousalResultPanelDisplayOption : PanelDisplayOption
{
	public CharaArousalResultPanelDisplayOption() : base()
	{
	}

	public CharaArousalResultPanelDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_AROUSAL_RESULT; }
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
