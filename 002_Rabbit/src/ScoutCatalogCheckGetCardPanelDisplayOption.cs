/// <summary>
/// Carries the chosen scout character, a pick-up id and the shared ScoutDetailData to the scout
/// catalog check panel. It fixes that panel's id and its title from the panel name table, with no
/// header, a footer, and going back from a file download allowed.
/// </summary>
public class ScoutCatalogCheckGetCardPanelDisplayOption : PanelDisplayOption
{
    public MstScoutCharaData scoutCharaData;
    public int pickUpId;
    public ScoutDetailData scoutData;

    public ScoutCatalogCheckGetCardPanelDisplayOption(MstScoutCharaData scoutCharaData, int pickUpId, ScoutDetailData scoutData)
    {
        this.scoutCharaData = scoutCharaData;
        this.pickUpId = pickUpId;
        this.scoutData = scoutData;
    }

    /// <summary>
    /// Leaves all three fields at their defaults: null, 0 and null.
    /// </summary>
    public ScoutCatalogCheckGetCardPanelDisplayOption()
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SCOUT_CATALOG_CHECK; }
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
