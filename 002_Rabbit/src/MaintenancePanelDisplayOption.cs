/// <summary>
/// Carries a maintenance message for the maintenance panel, which reads it through GetOption. It
/// selects the maintenance panel with no BGM, header or footer, and inherits everything else from
/// the title panel option.
/// </summary>
public class MaintenancePanelDisplayOption : TitlePanelDisplayOption
{
    public MaintenancePanelDisplayOption(string message)
    {
        this.message = message;
    }

    /// <summary>
    /// パネルキーを返します。
    /// </summary>
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.MAINTENANCE; } }

    /// <summary>
    /// BGMのIDを返します。
    /// </summary>
    public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.NONE; } }

	/// <summary>
	/// フッタ表示をするかどうか
	/// </summary>
	public override bool HasFooter { get { return false; } }

	/// <summary>
	/// ヘッダ表示をするかどうか
	/// </summary>
	public override bool HasHeader { get { return false; } }

    public string message { get; private set; }
}
