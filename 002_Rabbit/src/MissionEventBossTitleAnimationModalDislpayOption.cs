using System;

/// <summary>
/// endAction receives the boss mission id; it is optional here, but OnSetMission invokes it without
/// a check.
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
