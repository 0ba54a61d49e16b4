/// <summary>
/// Options for the character top panel, the first panel of the character page. It reports the back
/// button as inactive and allows returning to this panel from file download.
/// </summary>
public class CharaTopPanelDisplayOption : PanelDisplayOption
{
	public CharaTopPanelDisplayOption() : base()
	{
	}

	public CharaTopPanelDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_TOP; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

	public override bool ActiveBackButton
	{
		get { return false; }
	}

	public override bool CanBackFromFileDownload
	{
		get { return true;}
	}
}
