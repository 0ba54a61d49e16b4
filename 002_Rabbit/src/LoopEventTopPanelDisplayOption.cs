/*
 * Loop event top panel option; the AppData constructor overwrites eventId only when event_id is
 * present, otherwise keeping the base class's value.
 */
using UnityEngine;

public class LoopEventTopPanelDisplayOption : EventTopPanelDisplayOption
{
    public LoopEventTopPanelDisplayOption(int eventId) : base(eventId)
    {
        this.eventId = eventId;
    }
    public LoopEventTopPanelDisplayOption(AppData param) : base(param)
    {
        if (param.ContainsKey("event_id")) { eventId = (int)param["event_id"]; }
    }
    public override APP_DEFINE.PANEL_ID PanelId {get {return APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP;}}
}
