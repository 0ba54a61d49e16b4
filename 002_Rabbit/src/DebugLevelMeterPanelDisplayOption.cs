/// <summary>
/// Panel settings for the DEBUG_LEVEL_METER panel, titled LEVEL_METER and shown without a header.
/// </summary>
public class DebugLevelMeterPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_LEVEL_METER; } }
    public override string Title { get { return "LEVEL_METER"; } }
    public override bool HasHeader { get { return false; } } 
}
