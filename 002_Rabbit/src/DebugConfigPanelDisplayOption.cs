public class DebugConfigPanelDisplayOption : PanelDisplayOption
{
	public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_CONFIG; } }

	/// <summary>
	/// Titled "config" and allows going back.
	/// </summary>
	public override string panelTitle 		{ get { return "config"; } }
	public override bool isBack				{ get { return true; } }
}
