/*
 * Describes the shop top panel and carries how it was reached in transitionType. The panel has no
 * active back button and allows going back from file downloads.
 */
using UnityEngine;

public class ShopTopPanelDisplayOption : PanelDisplayOption
{
    /// <summary>
    /// Defaults to NONE; the AppData constructor does not set it, so there it stays at the enum's
    /// default value.
    /// </summary>
    public APP_DEFINE.SHOP.TRANSITION_TYPE transitionType;

    public ShopTopPanelDisplayOption(APP_DEFINE.SHOP.TRANSITION_TYPE transition = APP_DEFINE.SHOP.TRANSITION_TYPE.NONE)
    {
        transitionType = transition;
    }

    public ShopTopPanelDisplayOption(AppData param) : base(param)
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SHOP_TOP; }
    }

    override public string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; }
    }

    override public bool ActiveBackButton
    {
        get { return false; }
    }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
}
