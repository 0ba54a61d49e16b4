/// <summary>
/// Describes the adventure page and its single panel for the page system: a page with no
/// background, whose first panel is an adventure view with no header or footer and the Android back
/// key turned off.
/// </summary>
public class AdventurePageDsiplayOption : PageDisplayOption
{
    public AdventurePageDsiplayOption()
    {
    }

    /// <summary>
    /// The passed data is ignored; this builds the same page as the parameterless constructor.
    /// </summary>
    public AdventurePageDsiplayOption( AppData appData)
    {
    }

    #region PageDsiplayOption

    public override APP_DEFINE.PAGE_ID PageId
    {
        get
        {
            return APP_DEFINE.PAGE_ID.ADVENTURE;
        }
    }

    public override PanelDisplayOption FirstPanelDisplayOption
    {
        get
        {
            // Each read builds a new panel option with isFromScenarioLive false.
            return new AdventurePanelDisplayOption( false);
        }
    }

    public override APP_DEFINE.BG_TYPE BgType
    {
        get
        {
            return APP_DEFINE.BG_TYPE.NONE;
        }
    }
    #endregion
}

public class AdventurePanelDisplayOption : PanelDisplayOption
{
    /// <summary>
    /// Marks whether the panel was opened from a scenario live; it is fixed at construction.
    /// </summary>
    public readonly bool isFromScenarioLive;

    public AdventurePanelDisplayOption( bool isFromScenarioLive = false)
    {
        this.isFromScenarioLive = isFromScenarioLive;
    }

    /// <summary>
    /// Passes the data to the base panel option and keeps the flag.
    /// </summary>
    public AdventurePanelDisplayOption( AppData param, bool isFromScenarioLive = false) : base( param)
    {
        this.isFromScenarioLive = isFromScenarioLive;
    }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get
        {
            return APP_DEFINE.PANEL_ID.ADVENTURE_VIEW;
        }
    }

    public override bool HasHeader
    {
        get
        {
            return false;
        }
    }

    public override bool HasFooter
    {
        get
        {
            return false;
        }
    }

    public override bool AndroidBackKeyEnabled
    {
        get
        {
            return false;
        }
    }
}
