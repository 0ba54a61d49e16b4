/// <summary>
/// Carries a pick-up id and a scout character to the scout catalog get panel. This panel turns off
/// the header, the footer and the back button, and it does not override the base answer for going
/// back from a file download.
/// </summary>
public class ScoutCatalogGetCardPanelDisplayOption : PanelDisplayOption
{
    public int scoutPickUpId;
    public MstScoutCharaData scoutCharaData;

    public ScoutCatalogGetCardPanelDisplayOption(int scoutPickUpId, MstScoutCharaData scoutCharaData)
    {
        this.scoutPickUpId = scoutPickUpId;
        this.scoutCharaData = scoutCharaData;
    }

    public ScoutCatalogGetCardPanelDisplayOption()
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SCOUT_CATALOG_GET; }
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
        get { return false; }
    }

    override public bool HasFooter
    {
        get { return false; }
    }
}
