/// <summary>
/// Options for the arousal top panel. It inherits the synthesis-top options, including returning
/// from file download, and replaces only the panel id and its title.
/// </summary>
public class CharaArousalTopDisplayOption : CharaSynthesisTopDisplayOption
{
	public CharaArousalTopDisplayOption() : base()
	{
	}

	public CharaArousalTopDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_AROUSAL_TOP; }
    }

	public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }
}
