/*
 * Describes how the event exchange panel is shown: no header, a title taken from the panel name
 * table, an active back button with a back action, and a BGM that stays CONTINUE until SetBgmID
 * changes it. It is built from an event ID with an optional back callback, or from an AppData map
 * that may name a page and panel to return to.
 */
using static APP_DEFINE;

public class EventExchangePanelDisplayOption : EventPanelDisplayOptionBase
{
    private BGM_ID _bgmId = BGM_ID.CONTINUE;

    public EventExchangePanelDisplayOption(int eventId, System.Action onBackPanelAction = null) : base(eventId)
    {
        this.eventId = eventId;
        this.onBackPanelAction = onBackPanelAction;
    }

    public EventExchangePanelDisplayOption(AppData param) : base(param)
    {
        // EventExchangePanelController.OnBack jumps to these targets only when both are non-NONE.
        // A missing key therefore leaves it using the callback or the default back.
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
            return PANEL_ID.EVENT_EXCHANGE;
        }
    }

    public override string Title
    {
        get
        {
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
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
    /// Only this method writes _bgmId after construction.
    /// </summary>
    public void SetBgmID(BGM_ID setBgmId)
    {
        _bgmId = setBgmId;
    }
}
