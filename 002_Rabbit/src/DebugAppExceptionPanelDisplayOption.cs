/// <summary>
/// Panel settings for the DEBUG_APP_EXCEPTION panel, titled with its own ID and shown without
/// header.
/// </summary>
public class DebugAppExceptionPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_APP_EXCEPTION; } }
    public override string Title { get { return "DEBUG_APP_EXCEPTION"; } }
    public override bool HasHeader { get { return false; } } 
}
