/// <summary>
/// オプションメニュー一覧
/// </summary>
public class OptionTopPanelDisplayOption : PanelDisplayOption
{
	public OptionTopPanelDisplayOption()
	{
	}

	public OptionTopPanelDisplayOption(AppData param) : base(param)
	{
	}

	/// <summary>
	/// Fixed panel ID, which Title also uses as its key into MST_MESSAGE.PANEL_NAME_DICT.
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.OPTION_TOP; } }
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }
	/// <summary>
	/// Always returns true for this panel.
	/// </summary>
	public override bool CanBackFromFileDownload { get { return true; } }
}
