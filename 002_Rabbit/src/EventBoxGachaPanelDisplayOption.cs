/*
 * Describes how the event box gacha panel is shown: no header, an empty title, an active back
 * button with a back action, and a BGM that stays CONTINUE until SetBgmID changes it. It is built
 * either from an event ID with an optional back callback, or from an AppData parameter map that
 * may name a page and panel to return to.
 */
using static APP_DEFINE;

public class EventBoxGachaPanelDisplayOption : EventPanelDisplayOptionBase
{
    private BGM_ID _bgmId = BGM_ID.CONTINUE;

    public EventBoxGachaPanelDisplayOption(int eventId, System.Action onBackPanelAction = null) : base(eventId)
    {
        this.eventId = eventId;
        this.onBackPanelAction = onBackPanelAction;
    }

    public EventBoxGachaPanelDisplayOption(AppData param) : base(param)
    {
        // Each back target that is absent from the map is set to NONE, so both properties always
        // hold a defined value after this constructor runs.
        if (param.ContainsKey("back_page_id"))
        {
            BackPageId = UtilComponent.ConvertEnumVaule<PAGE_ID>(param["back_page_id"]);
        }
        else
        {
            BackPageId = PAGE_ID.NONE;
        }

        if (param.ContainsKey("back_panel_id"))
        {
            BackPanelId = UtilComponent.ConvertEnumVaule<PANEL_ID>(param["back_panel_id"]);
        }
        else
        {
            BackPanelId = PANEL_ID.NONE;
        }
    }

    public override PANEL_ID PanelId
    {
        get
        {
            return PANEL_ID.EVENT_BOX_GACHA;
        }
    }

    public override string Title
    {
        get
        {
	        return string.Empty;
        }
    }

    public override bool HasHeader
    {
        get
        {
            return false;
        }
    }

    public override bool ActiveBackButton
    {
        get
        {
            return true;
        }
    }

    public override bool HasBackAction
    {
        get
        {
            return true;
        }
    }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }

    public override BGM_ID BgmId
    {
        get
        {
            return _bgmId;
        }
    }

    public System.Action onBackPanelAction { get; private set; }

    public PAGE_ID BackPageId { get; private set; }

    public PANEL_ID BackPanelId { get; private set; }

    /// <summary>
    /// Only this method writes _bgmId after construction, so BgmId returns CONTINUE until it is
    /// called.
    /// </summary>
    public void SetBgmID(BGM_ID setBgmId)
    {
        _bgmId = setBgmId;
    }
}
