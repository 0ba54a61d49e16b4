/// <summary>
/// Configures the main run-game panel with the same fixed title and run-game BGM, and no back
/// button, header or footer. isForceSP, set by the optional constructor argument and left false by
/// the AppData constructor, is read when the map loads to force SP mode.
/// </summary>
public class RunGamePanelDisplayOption : PanelDisplayOption
{
    public bool isForceSP;

    public RunGamePanelDisplayOption(bool isForceSP = false)
    {
        this.isForceSP = isForceSP;
    }

    public RunGamePanelDisplayOption(AppData param) : base(param) { }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.RUN_GAME; }
    }

    public override string Title
    {
        get { return "TAMAKI RUN"; }
    }

    public override bool ActiveBackButton
    {
        get { return false; }
    }

    public override bool HasHeader
    {
        get { return false; }
    }

    public override bool HasFooter
    {
        get { return false; }
    }

    public override APP_DEFINE.BGM_ID BgmId
    {
        get { return APP_DEFINE.BGM_ID.RUN_GAME; }
    }
}
