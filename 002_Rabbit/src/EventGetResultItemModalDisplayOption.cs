using UnityEngine;


public class EventGetResultItemModalDisplayOption : ModalDisplayOption
{

	public EventGetResultItemModalDisplayOption(GetEventRewardData eventRewardData)
        : base(PREFAB_PATH.MODAL.EVENT_GET_RESULT_ITEM_MODAL, false)
	{
        this.eventRewardData = eventRewardData;
	}

    public GetEventRewardData eventRewardData { get; protected set; }
}
