/// <summary>
/// Configures the run-game end panel with the RUN_GAME_END panel id, a fixed title and the run-game
/// BGM, and turns off the back button, header and footer. The AppData constructor hands its data to
/// PanelDisplayOption.
/// </summary>
public class RunGameEndPanelDisplayOption : PanelDisplayOption
{
    public RunGameEndPanelDisplayOption() { }

    public RunGameEndPanelDisplayOption(AppData param) : base(param) { }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.RUN_GAME_END; }
    }

    public override string Title
    {
        get { return "TAMAKI RUN";}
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
