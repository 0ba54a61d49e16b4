/// <summary>
/// Panel option for the file management screen, with a back button.
/// </summary>
public class DebugFileControllPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_FILE; } }
    public override string panelTitle { get { return "ファイル管理"; } }
    public override bool isBack { get { return true; } } 
}
