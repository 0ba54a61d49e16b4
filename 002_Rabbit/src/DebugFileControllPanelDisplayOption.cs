/// <summary>
/// Panel settings for the DEBUG_FILE panel, with a fixed Japanese title and the back button active.
/// </summary>
public class DebugFileControllPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_FILE; } }
    public override string Title { get { return "ファイル管理"; } }
    public override bool ActiveBackButton { get { return true; } } 
}
