/*
 * Describes the event story result panel, shown with no header or footer and with the Android back
 * key disabled.
 */
using static APP_DEFINE;

public class EventStoryResultPanelDisplayOption : EventPanelDisplayOptionBase
{
    public EventStoryResultPanelDisplayOption(int eventId)
    {
        this.eventId = eventId;
    }

    public EventStoryResultPanelDisplayOption(AppData param) : base(param)
    {
    }

    public override PANEL_ID PanelId
    {
        get
        {
            return PANEL_ID.EVENT_SCENARIO_RESULT;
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
}
