/// <summary>
/// Display option for the appeal-event top panel, built from an event id or from app data. In app
/// data, the event_id and map_id keys set eventId and the read-only mapId when present; mapId stays
/// 0 otherwise.
/// </summary>
public class AppealEventTopPanelDisplayOption : EventTopPanelDisplayOption {
    /** マップID */
    private int _mapId;

    public AppealEventTopPanelDisplayOption(int eventId) : base(eventId)
    {
        this.eventId = eventId;
    }

    public AppealEventTopPanelDisplayOption( AppData param ) : base(param)
    {
        if( param.ContainsKey( "event_id" ) )
        {
            eventId = param[ "event_id" ];
        }

        if (param.ContainsKey("map_id"))
        {
            _mapId = param["map_id"];
        }
    }

    /** パネルID */
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_APPEAL_TOP ;}}

    /** 起動パラメータ */
    public AppData param { get ; protected set ;}

    public int mapId {
        get { return _mapId; }
    }
}
