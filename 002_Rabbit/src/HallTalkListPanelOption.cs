/*
 * Display settings for the hall talk list panel: hall music, with no back button, back action,
 * header or footer.
 */
using static APP_DEFINE;

internal class HallTalkListPanelOption : PanelDisplayOption
{
    internal HallTalkListPanelOption()
    {
    }

    public override PANEL_ID PanelId => PANEL_ID.HALL_TALK_LIST;
    public override BGM_ID BgmId => BGM_ID.HALL;

    public override bool ActiveBackButton => false;
    public override bool HasBackAction => false;
    public override bool HasHeader => false;
    public override bool HasFooter => false;
}
