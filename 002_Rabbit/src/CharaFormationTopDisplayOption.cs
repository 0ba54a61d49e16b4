/// <summary>
/// Options for the formation top panel. It sets the panel id and the title looked up by it, and
/// allows returning to this panel from file download.
/// </summary>
public class CharaFormationTopDisplayOption : PanelDisplayOption
{
	public CharaFormationTopDisplayOption() : base()
	{
	}

	public CharaFormationTopDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_FORMATION_TOP; }
    }

	public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }
    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
}
