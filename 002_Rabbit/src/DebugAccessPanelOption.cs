/// <summary>
/// Panel settings for the DEBUG_ACCESS panel, titled "access", with the back button shown.
/// </summary>
public class DebugAccessPanelOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_ACCESS; } }
    public override string Title { get { return "access"; } }
    public override bool ActiveBackButton { get { return true; } }
}
