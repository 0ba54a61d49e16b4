/// <summary>
/// Display settings for the debug config panel: its id, the title config and an active back button.
/// </summary>
public class DebugConfigPanelDisplayOption : PanelDisplayOption
{
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_CONFIG; } }

	public override string Title 		{ get { return "config"; } }
	public override bool ActiveBackButton				{ get { return true; } }
}
