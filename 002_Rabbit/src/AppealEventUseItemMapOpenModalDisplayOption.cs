/// <summary>
/// Carries the event id and map id for the item map-open modal, passes an empty prefab path and
/// false to the base, and allows neither id to change after construction.
/// </summary>
public class AppealEventUseItemMapOpenModalDisplayOption : ModalDisplayOption
{

    public int _eventId { get; private set; }
    public int _mapId { get; private set; }

    public AppealEventUseItemMapOpenModalDisplayOption(int eventId, int mapId) : base(string.Empty, false)
    {
        _eventId = eventId;
        _mapId = mapId;
    }
}
