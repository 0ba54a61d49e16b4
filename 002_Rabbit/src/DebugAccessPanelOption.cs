/// <summary>
/// Panel option for the access debug screen, with a back button.
/// </summary>
public class DebugAccessPanelOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_ACCESS; } }
    public override string panelTitle { get { return "access"; } }
    public override bool isBack { get { return true; } }
}
