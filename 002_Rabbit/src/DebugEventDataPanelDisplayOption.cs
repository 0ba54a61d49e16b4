/// <summary>
/// Panel option for the event data screen, with a back button.
/// </summary>
public class DebugEventDataPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_EVENT; } }
    public override string panelTitle { get { return "イベントデータ"; } }
    public override bool isBack { get { return true; } } 
}
