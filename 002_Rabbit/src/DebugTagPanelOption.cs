/// <summary>
/// Panel settings for the DEBUG_TAG panel, titled "tag", with the back button active.
/// </summary>
public class DebugTagPanelOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_TAG; } }
    public override string Title { get { return "tag"; } }
    public override bool ActiveBackButton { get { return true; } }
}
