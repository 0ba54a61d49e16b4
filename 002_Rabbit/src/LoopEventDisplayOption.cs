/*
 * Page option for the loop event page: fixes the page id and opens on a loop event top panel built
 * from the stored event id.
 */
using UnityEngine;

public class LoopEventDisplayOption : EventDisplayOption
{
    public LoopEventDisplayOption(int eventId) : base(eventId) {}
    public LoopEventDisplayOption(AppData appData) : base(appData) {}
    public override APP_DEFINE.PAGE_ID PageId {get {return APP_DEFINE.PAGE_ID.LOOP_EVENT;}}
    public override PanelDisplayOption FirstPanelDisplayOption {get {return new LoopEventTopPanelDisplayOption(eventId);}}
}
