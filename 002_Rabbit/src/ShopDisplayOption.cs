/*
 * Defines the shop page, which opens on a shop top panel option with the default NONE transition;
 * the AppData constructor ignores its argument.
 */
using UnityEngine;

public class ShopDisplayOption : PageDisplayOption
{
    public ShopDisplayOption()
    { }

    public ShopDisplayOption(AppData appData)
    { }

    override public APP_DEFINE.PAGE_ID PageId
    {
        get { return APP_DEFINE.PAGE_ID.SHOP; }
    }

    override public PanelDisplayOption FirstPanelDisplayOption
    {
        get { return new ShopTopPanelDisplayOption(); }
    }
}
