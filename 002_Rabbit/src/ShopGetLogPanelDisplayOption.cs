/*
 * Describes the shop get-log panel: its id, a title looked up by that id, an active back button,
 * and going back from file downloads allowed. The AppData constructor passes its argument to the
 * base.
 */
using UnityEngine;

public class ShopGetLogPanelDisplayOption : PanelDisplayOption
{
    public ShopGetLogPanelDisplayOption()
    {
    }

    public ShopGetLogPanelDisplayOption(AppData param) : base(param)
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SHOP_GET_LOG; }
    }

    override public string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; }
    }

    override public bool ActiveBackButton
    {
        get { return true; }
    }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
}
