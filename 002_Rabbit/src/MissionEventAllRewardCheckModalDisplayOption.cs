/// <summary>
/// Carries the event id, the area to open on and the mission event top data to
/// MissionEventAllRewardCheckModalController, which replaces apiData.uEventData with a sorted copy.
/// </summary>
public class MissionEventAllRewardCheckModalDisplayOption : ModalDisplayOption {
    public int eventId { get; private set; }
    public int stayAreaId { get; private set; }
    public MissionEventTopApiData apiData { get; private set; }

    public MissionEventAllRewardCheckModalDisplayOption(int eventId, int stayAreaId, MissionEventTopApiData apiData)
        : base(string.Empty, false) {
        this.eventId = eventId;
        this.stayAreaId = stayAreaId;
        this.apiData = apiData;
    }
}
