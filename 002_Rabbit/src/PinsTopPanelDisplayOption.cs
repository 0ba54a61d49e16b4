/// <summary>
/// ピンズ一覧
/// </summary>
public class PinsTopPanelDisplayOption : PanelDisplayOption
{
	public PinsTopPanelDisplayOption()
	{
	}

	/// <summary>
	/// The param is passed unchanged to PanelDisplayOption.
	/// </summary>
	public PinsTopPanelDisplayOption(AppData param) : base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.PINS_TOP; } }
	/// <summary>
	/// Looked up by PanelId, so PANEL_NAME_DICT must hold an entry for PINS_TOP.
	/// </summary>
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }
	public override bool CanBackFromFileDownload { get { return true; } }
}
