/// <summary>
/// Panel settings for the DEBUG_USER panel, with a fixed Japanese title and the back button active.
/// </summary>
public class DebugUserControllPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_USER; } }
    public override string Title { get { return "ユーザー管理"; } }
    public override bool ActiveBackButton { get { return true; } } 
}
