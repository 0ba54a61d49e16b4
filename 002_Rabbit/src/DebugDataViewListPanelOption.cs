/// <summary>
/// Panel settings for the DEBUG_DATA_VIEW_LIST panel, titled "listDabug", with the back button
/// active.
/// </summary>
public class DebugDataViewListPanelOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_DATA_VIEW_LIST; } }
    public override string Title { get { return "listDabug"; } }
    public override bool ActiveBackButton { get { return true; } }
}
