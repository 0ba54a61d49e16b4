/*
 * Describes how the event story panel is shown. It has no header or footer, and the Android back
 * key is disabled. Its title comes from the panel name table, and its BGM stays CONTINUE until
 * SetBgmID changes it.
 */
using static APP_DEFINE;

public class EventStoryAdventurePanelDisplayOption : EventPanelDisplayOptionBase
{
    private BGM_ID _bgmId = BGM_ID.CONTINUE;

    /// <summary>
    /// Sets eventId directly instead of passing it to the base constructor.
    /// </summary>
    public EventStoryAdventurePanelDisplayOption(int eventId)
    {
        this.eventId = eventId;
    }

    public EventStoryAdventurePanelDisplayOption(AppData param) : base(param)
    {
    }

    public override PANEL_ID PanelId
    {
        get
        {
            return PANEL_ID.EVENT_SCENARIO;
        }
    }

    public override string Title
    {
        get
        {
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
        }
    }

    public override BGM_ID BgmId
    {
        get
        {
            return _bgmId;
        }
    }

    public override bool HasHeader
    {
        get { return false; }
    }

    public override bool HasFooter
    {
        get { return false; }
    }

    public override bool AndroidBackKeyEnabled
    {
        get { return false; }
    }

    /// <summary>
    /// Only this method writes _bgmId after construction.
    /// </summary>
    public void SetBgmID(BGM_ID setBgmId)
    {
        _bgmId = setBgmId;
    }
}
