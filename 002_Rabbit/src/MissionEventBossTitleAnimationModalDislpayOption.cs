using System;

/// <summary>
/// endAction receives the boss mission id; it is optional, and OnSetMission invokes it only when
/// set.
/// </summary>
public class MissionEventBossTitleAnimationModalDislpayOption : ModalDisplayOption {
    public int eventId { get; private set; }
    public Action<int> endAction { get; private set; }

    public MissionEventBossTitleAnimationModalDislpayOption(int eventId, Action<int> endAction = null)
        : base(string.Empty, false) {
        this.eventId = eventId;
        this.endAction = endAction;
    }
}
