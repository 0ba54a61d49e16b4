/// <summary>
/// Options for the power-up top panel. It inherits the synthesis-top options and replaces only the
/// panel id and the title looked up by it.
/// </summary>
public class CharaPowerUpTopDisplayOption : CharaSynthesisTopDisplayOption
{
	public CharaPowerUpTopDisplayOption() : base()
	{
	}

	public CharaPowerUpTopDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_POWERUP_TOP; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}
}
