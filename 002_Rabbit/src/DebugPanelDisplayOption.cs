/// <summary>
/// Settings for the root DEBUG panel: a fixed Japanese title, background music set to NONE and the
/// back button turned off.
/// </summary>
public class DebugPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG; } }
    public override string Title { get { return "デバックモード"; } }
    public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.NONE; } }
    public override bool ActiveBackButton { get { return false; } }
}
