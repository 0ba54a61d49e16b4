/*
 * Builds the get-item modal's option from a goods map and the skill effects currently active. Only
 * the item-count-up and exchange-item-up effects set ptRateEventSkill.
 */
using System.Collections;
using System.Collections.Generic;
using static APP_DEFINE;

public class EventGetItemModalDisplayOption : EventBingoResultModalDisplayOption 
{
    public EventGetItemModalDisplayOption(IDictionary<int, int> goodsList)
    {
        this.goodsList = goodsList;
        // Other effect types are skipped. If both matching types are present, the one enumerated
        // last sets the rate, and if neither is present the rate keeps its default.
        if (MusicInterface.Instance.eventSkillEffectValues.Count > 0)
        {
            foreach (var item in MusicInterface.Instance.eventSkillEffectValues)
            {
                switch (item.Key)
                {
                    case EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP:
                    {
                        ptRateEventSkill = MusicInterface.Instance.eventSkillEffectValues[EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP];
                    }
                    break;
                    case EVENT.EVENT_SKILL_TYPE.GET_EXCHANGE_ITEM_UP:
                    {
                        ptRateEventSkill = MusicInterface.Instance.eventSkillEffectValues[EVENT.EVENT_SKILL_TYPE.GET_EXCHANGE_ITEM_UP];
                    }
                    break;
                }
            }
        }
    }
}
