/// <summary>
/// Display option for the appeal-event music-select panel. It is built either from an event id with
/// an optional first stage to select, or from app data whose event_id key sets eventId when
/// present. Back action is always enabled.
/// </summary>
public class AppealEventMusicDisplayOption : EventMusicSelectPanelDisplayOption
{
    public AppealEventMusicDisplayOption(int eventId, MstEventStageData firstStageData = null) : base(eventId)
    {
        this.eventId = eventId;
        this.selectStageData = firstStageData;
    }

    public AppealEventMusicDisplayOption(AppData param) : base(param)
    {
        if( param.ContainsKey( "event_id" ) )
        {
            eventId = param[ "event_id" ];
        }
    }

    /** パネルID */
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_APPEAL_MUSIC_SELECT ;}}

    /** 起動パラメータ */
    public AppData param { get ; protected set ;}

    public override bool HasBackAction {
        get { return true; }
    }
}
