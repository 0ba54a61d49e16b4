/// <summary>
/// Configures the run-game title panel with the RUN_GAME_TITLE id, the fixed title and the run-game
/// BGM, and no back button, header or footer. RunGameEndPanelController passes a new instance when
/// the end dialog's decide action is chosen.
/// </summary>
public class RunGameTitlePanelDisplayOption : PanelDisplayOption
{
    public RunGameTitlePanelDisplayOption() { }

    public RunGameTitlePanelDisplayOption(AppData param) : base(param) { }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.RUN_GAME_TITLE; }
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
