/// <summary>
/// Holds the gained item and a special-clear flag, false by default, for
/// EventMissionGetItemModalController; the base receives an empty string and false.
/// </summary>
public class EventMissionGetItemModalDisplayOption : ModalDisplayOption {
    public ItemApiData itemData { get; protected set; }
    public bool isSpecial { get; private set; }

    public EventMissionGetItemModalDisplayOption(ItemApiData itemData, bool isSpecial = false)
        : base(string.Empty, false) {
        this.itemData = itemData;
        this.isSpecial = isSpecial;
    }
}
