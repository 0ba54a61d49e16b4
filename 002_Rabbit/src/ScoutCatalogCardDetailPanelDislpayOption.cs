/// <summary>
/// Describes the scout catalog card detail panel: which character to show and whether it is secret.
/// It also gives fixed answers for the panel's id and its title, looked up by that id. The panel
/// has no header, has a footer, an active back button and a back action, and allows going back from
/// a file download.
/// </summary>
public class ScoutCatalogCardDetailPanelDislpayOption : PanelDisplayOption
{
    public bool isSecret { get; private set; }
    public int charaId;
    public ScoutCatalogCardDetailPanelDislpayOption(int charaId, bool _isSecret)
    {
        this.charaId = charaId;
        this.isSecret = _isSecret;
    }

    /// <summary>
    /// Leaves charaId at 0 and isSecret false, the C# defaults.
    /// </summary>
    public ScoutCatalogCardDetailPanelDislpayOption()
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SCOUT_CATALOG_DETAIL; }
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
