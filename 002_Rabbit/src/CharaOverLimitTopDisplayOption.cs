/// <summary>
/// Options for the over-limit top panel. It builds on the synthesis-top options, changes the panel
/// id and title, and reports a back action as present.
/// </summary>
public class CharaOverLimitTopDisplayOption : CharaSynthesisTopDisplayOption
{
	public CharaOverLimitTopDisplayOption() : base()
	{
	}

	public CharaOverLimitTopDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_TOP; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

    public override bool HasBackAction
    {
        get { return true;}
    }
}
