/// <summary>
/// Panel settings for the DEBUG_DATA panel, with a fixed Japanese title and the back button active.
/// </summary>
public class DebugDataOperatePanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_DATA; } }
    public override string Title { get { return "所持データ操作"; } }
    public override bool ActiveBackButton { get { return true; } } 
}
