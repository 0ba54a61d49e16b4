/// <summary>
/// 探索イベントトップの表示パネル引数
/// </summary>
public class TourEventDisplayOption : EventTopPanelDisplayOption
{
	public AppData param { get; protected set; }

	//-------------
	#region constructor
	public TourEventDisplayOption( int eventId )
		: base( eventId )
	{
		// eventId is set again after the base constructor runs.
		this.eventId = eventId;
	}

	public TourEventDisplayOption( AppData param )
		: base( param )
	{
		// event_id is read only when present; otherwise eventId keeps whatever the base
		// constructor set.
		if( param.ContainsKey("event_id") )
		{
			this.eventId = (int)param["event_id"];
		}
	}
	#endregion constructor

	//-------------
	#region public
	
	/// <summary>
	/// < 今回表示するパネルIDを取得する
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId
	{
		get
		{
			// Always the tour top panel, whatever parameters were passed.
			return APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP;
		}
	}
	#endregion public
}
