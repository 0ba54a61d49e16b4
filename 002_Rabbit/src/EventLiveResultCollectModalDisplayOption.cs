/*
 * Copies the event id and each color's item count from the stage result. The skill rate comes only
 * from the item-count-up effect.
 */
using UnityEngine;
using static APP_DEFINE;

public class EventLiveResultCollectModalDisplayOption : ModalDisplayOption
{

	public EventLiveResultCollectModalDisplayOption(int eventId, OtoStageResult stageResult, PlayResultApiData resultData)
        :base(PREFAB_PATH.MODAL.EVENT_LIVE_RESULT_COLLECT_MODAL, false)
	{
        this.eventId = eventId;
        this.getCountRed = stageResult.itemCountRed;
        this.getCountGreen = stageResult.itemCountGreen;
        this.getCountBlue = stageResult.itemCountBlue;

        // Without that effect the rate stays 0, so isUsedEventSkill is false.
        if (MusicInterface.Instance.eventSkillEffectValues.ContainsKey(EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP))
        {  
            this.ptRateEventSkill = MusicInterface.Instance.eventSkillEffectValues[EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP]; 
        }
    }

    public int eventId { get; protected set; }
    public int getCountRed { get; protected set; }
    public int getCountGreen { get; protected set; }
    public int getCountBlue { get; protected set; }

    public int ptRateEventSkill { get; protected set; }
    /// <summary>
    /// True exactly when a positive rate was found.
    /// </summary>
    public bool isUsedEventSkill { get { return ptRateEventSkill > 0; } }
}
