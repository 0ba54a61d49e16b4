/// <summary>
/// Panel option for the Google Play debug screen, shown without the header.
/// </summary>
public class DebugGooglePlayPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_GOOGLE_PLAY; } }
    public override string panelTitle { get { return "DEBUG_GOOGLE_PLAY"; } }
    public override bool isHeader { get { return false; } } 
}
