/*
 * Holds the reward item and a special flag for the content reward modal, and passes an empty
 * prefab path to the base. isSpecial defaults to false.
 */
using UnityEngine;


public class EventContentRewardGetModalDisplayOption : ModalDisplayOption
{

	public EventContentRewardGetModalDisplayOption(ItemApiData itemData, bool isSpecial = false)
		: base(string.Empty, false)
	{
        this.itemData = itemData;
        this.isSpecial = isSpecial;
	}

    public ItemApiData itemData { get; protected set; }
    public bool isSpecial { get;private set; }
}
