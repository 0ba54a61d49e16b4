/// <summary>
/// Display option for the area-mission map panel, built from an event id or from AppData whose
/// optional event_id and user_event_mission entries fill eventId and param.
/// </summary>
public class AreaMissionEventMapPanelDisplayOption : EventTopPanelDisplayOption {

  public AreaMissionEventMapPanelDisplayOption(int eventId) : base(eventId) {
    this.eventId = eventId;
  }

  public AreaMissionEventMapPanelDisplayOption(AppData param) : base(param) {
    if (param.ContainsKey("event_id")) {
      this.eventId = (int)param["event_id"];
    }

    if (param.ContainsKey("user_event_mission")) {
      // Without this entry param stays null, and the map controller skips SetPrevData.
      this.param = param["user_event_mission"];
    }
  }

  public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MAP; } }

  public AppData param { get; protected set; }

}
