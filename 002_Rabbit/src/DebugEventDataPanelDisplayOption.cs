/// <summary>
/// Panel settings for the DEBUG_EVENT panel, with a fixed Japanese title and the back button
/// active.
/// </summary>
public class DebugEventDataPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_EVENT; } }
    public override string Title { get { return "イベントデータ"; } }
    public override bool ActiveBackButton { get { return true; } } 
}
