/*
 * Base for event panel options that carries the event id, given directly or read from an event_id
 * entry in AppData.
 */
using UnityEngine;

public abstract class EventPanelDisplayOptionBase : PanelDisplayOption {

	public int eventId{ get; protected set; }

	public EventPanelDisplayOptionBase(){ }

	public EventPanelDisplayOptionBase( int eventId )
	{
		this.eventId = eventId;
	}

	public EventPanelDisplayOptionBase( AppData param ):base( param )
	{
		if(param.ContainsKey("event_id")){
			eventId = (int)param ["event_id"];
		}
	}
}
