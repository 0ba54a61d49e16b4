/// <summary>
/// Options for the UR arousal result panel. It uses its own panel id, looks up the title by that
/// id, and reports the back button as inactive, like the regular result panel.
/// </summary>
public class CharaArousalURResultPanelDisplayOption : PanelDisplayOption
{
	public CharaArousalURResultPanelDisplayOption() : base()
	{
	}

	public CharaArousalURResultPanelDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_AROUSAL_UR_RESULT; }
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
