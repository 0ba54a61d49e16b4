public class DebugPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG; } }
    /// <summary>
    /// The debug root panel plays no BGM and has no back button.
    /// </summary>
    public override string panelTitle { get { return "デバックモード"; } }
    public override APP_DEFINE.BGM_ID bgmId { get { return APP_DEFINE.BGM_ID.NONE; } }
    public override bool isBack { get { return false; } }
}
