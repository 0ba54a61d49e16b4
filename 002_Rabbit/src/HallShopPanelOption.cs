/*
 * Display settings for the hall shop panel: hall music, with no back button, back action, header
 * or footer.
 */
using static APP_DEFINE;

internal class HallShopPanelOption : PanelDisplayOption
{
    internal HallShopPanelOption()
    {
    }

    public override PANEL_ID PanelId => PANEL_ID.HALL_SHOP;
    public override BGM_ID BgmId => BGM_ID.HALL;

    public override bool ActiveBackButton => false;
    public override bool HasBackAction => false;
    public override bool HasHeader => false;
    public override bool HasFooter => false;
}
