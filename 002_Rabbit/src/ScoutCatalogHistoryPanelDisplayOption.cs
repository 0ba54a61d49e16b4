/// <summary>
/// Describes the scout history panel, which takes no data. It gives its id and a title looked up by
/// that id, with no header, a footer, an active back button and back action, and going back from
/// file downloads allowed.
/// </summary>
public class ScoutCatalogHistoryPanelDisplayOption : PanelDisplayOption
{
    public ScoutCatalogHistoryPanelDisplayOption()
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SCOUT_HISTORY; }
    }

    override public string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; }
    }

    override public bool HasHeader
    {
        get { return false; }
    }

    override public bool ActiveBackButton
    {
        get { return true; }
    }

    override public bool HasFooter
    {
        get { return true; }
    }

    override public bool HasBackAction
    {
        get { return true; }
    }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
}
