/// <summary>
/// Holds only an event id and passes an empty prefab path to the base.
/// </summary>
public class EventBingoCharaCheckModalDisplayOption : ModalDisplayOption {

	public int eventId;

	public EventBingoCharaCheckModalDisplayOption(int eventId) : base(string.Empty) {
		this.eventId = eventId;
	}
}
