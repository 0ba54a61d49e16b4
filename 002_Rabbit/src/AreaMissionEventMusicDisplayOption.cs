/*
 * Display option for the area-mission event music panel, built either from an event id with
 * mission data and an optional first stage, or from AppData reading optional event_id and
 * user_event_mission entries.
 */
using System.Collections.Generic;

public class AreaMissionEventMusicDisplayOption : EventMusicSelectPanelDisplayOption {

  public AreaMissionEventMusicDisplayOption(int eventId, Dictionary<int, int> missionData, MstEventStageData firstStageData = null) : base(eventId) {
    this.eventId = eventId;
    this.missionData = missionData;
    this.selectStageData = firstStageData;
  }

  public AreaMissionEventMusicDisplayOption(AppData param) : base(param) {
    if (param.ContainsKey("event_id")) {
      this.eventId = (int)param["event_id"];
    }

    if (param.ContainsKey("user_event_mission")) {
      this.param = param["user_event_mission"];
    }
  }

  public AppData param { get; protected set; }
  public Dictionary<int, int> missionData { get; protected set; }
}
