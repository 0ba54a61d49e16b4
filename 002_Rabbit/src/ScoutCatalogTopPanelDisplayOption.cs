/*
 * Describes the scout catalog top panel, the first panel of the scout catalog page. It has a title
 * looked up by panel id, no header, a footer, and going back from file downloads allowed. The
 * AppData constructor passes its argument to the base.
 */
using UnityEngine;

public class ScoutCatalogTopPanelDisplayOption : PanelDisplayOption
{
    public ScoutCatalogTopPanelDisplayOption()
    {
    }

    public ScoutCatalogTopPanelDisplayOption(AppData param) : base(param)
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SCOUT_CATALOG_TOP; }
    }

    override public string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; }
    }

    override public bool HasHeader
    {
        get { return false; }
    }
    
    override public bool HasFooter
    {
        get { return true; }

    }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
}
