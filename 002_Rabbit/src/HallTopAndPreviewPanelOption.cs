/*
 * Display settings for the hall top-and-preview panel: hall music, with no back button, back
 * action, header or footer.
 */
using static APP_DEFINE;

public class HallTopAndPreviewPanelOption : PanelDisplayOption
{
    public HallTopAndPreviewPanelOption()
    {
    }

    public override PANEL_ID PanelId => PANEL_ID.HALL_TOP_AND_PREVIEW;
    public override BGM_ID BgmId => BGM_ID.HALL;

    public override bool ActiveBackButton => false;
    public override bool HasBackAction => false;
    public override bool HasHeader => false;
    public override bool HasFooter => false;
}
