/// <summary>
/// Panel settings for the DEBUG_GOOGLE_PLAY panel, titled with its own ID and shown without header.
/// </summary>
public class DebugGooglePlayPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_GOOGLE_PLAY; } }
    public override string Title { get { return "DEBUG_GOOGLE_PLAY"; } }
    public override bool HasHeader { get { return false; } } 
}
