/// <summary>
/// Panel option for the app exception debug screen, shown without the header.
/// </summary>
public class DebugAppExceptionPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_APP_EXCEPTION; } }
    public override string panelTitle { get { return "DEBUG_APP_EXCEPTION"; } }
    public override bool isHeader { get { return false; } } 
}
