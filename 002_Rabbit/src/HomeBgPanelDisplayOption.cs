/// <summary>
/// ホーム背景設定（オプションから開く）
/// </summary>
public class HomeBgPanelDisplayOption : PanelDisplayOption
{
	public HomeBgPanelDisplayOption()
	{
	}

	public HomeBgPanelDisplayOption(AppData param) : base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.OPTION_HOME_BG; } }
	/// <summary>
	/// The title is looked up by PanelId, so the message table needs an entry for OPTION_HOME_BG.
	/// </summary>
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }
	public override bool CanBackFromFileDownload { get { return true; } }
}
