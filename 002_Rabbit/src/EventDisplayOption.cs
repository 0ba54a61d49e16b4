/*
 * Page option that opens the event page without a background, starting at the event top panel for
 * its event id.
 */
using UnityEngine;

public class EventDisplayOption : PageDisplayOption {

	public int eventId{ get; private set; }

	public EventDisplayOption(int eventId)
	{
		this.eventId = eventId;
	}

	/// <summary>
	/// Without an event_id entry, eventId keeps its default of 0.
	/// </summary>
	public EventDisplayOption( AppData appData )
	{
		if(appData.ContainsKey("event_id")){
			this.eventId = (int)appData ["event_id"];
		}
	}

	public override APP_DEFINE.PAGE_ID PageId { 
		get { 
			return APP_DEFINE.PAGE_ID.EVENT;
		}
	}
	public override PanelDisplayOption FirstPanelDisplayOption { 
		get{ 
			return new EventTopPanelDisplayOption (eventId);
		}
	}
	public override APP_DEFINE.BG_TYPE BgType {
		get {
			return APP_DEFINE.BG_TYPE.NONE;
		}
	}
}
