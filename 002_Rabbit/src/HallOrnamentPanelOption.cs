/*
 * Display settings for the backstage ornament panel: a title looked up by panel id, hall music,
 * and no back button, header or footer.
 */
using static APP_DEFINE;

public class HallOrnamentPanelOption : PanelDisplayOption
{
    public HallOrnamentPanelOption()
    {
    }

    public override PANEL_ID PanelId => PANEL_ID.HALL_BACKSTAGE_ORNAMENT;
    public override string Title => MST_MESSAGE.PANEL_NAME_DICT[PanelId];
    public override BGM_ID BgmId => BGM_ID.HALL;

    public override bool ActiveBackButton => false;
    public override bool HasBackAction => false;
    public override bool HasHeader => false;
    public override bool HasFooter => false;
}
