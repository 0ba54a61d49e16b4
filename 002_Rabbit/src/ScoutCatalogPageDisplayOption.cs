/*
 * Defines the scout catalog page, which opens on a new scout catalog top panel option each time
 * FirstPanelDisplayOption is read. The AppData constructor ignores its argument.
 */
using UnityEngine;

public class ScoutCatalogPageDisplayOption : PageDisplayOption
{
    public ScoutCatalogPageDisplayOption()
    { }

    public ScoutCatalogPageDisplayOption(AppData appData)
    { }


    override public APP_DEFINE.PAGE_ID PageId
    {
        get { return APP_DEFINE.PAGE_ID.SCOUT_CATALOG; }
    }

    override public PanelDisplayOption FirstPanelDisplayOption
    {
        get { return new ScoutCatalogTopPanelDisplayOption(); }
    }
}
