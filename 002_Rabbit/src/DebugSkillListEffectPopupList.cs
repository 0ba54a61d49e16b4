/*
 * Fills an effect popup with the display texts of DebugSkillListController.sortNameEffectDic on
 * Awake. It turns the selected text back into its effect code, and falls back to 0, the no-filter
 * code, when no text matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugSkillListEffectPopupList : ContentsBehaviour
{

    public UIPopupList effectPopupList;

    public int GetSelectEffectType()
    {
        foreach (KeyValuePair<int, string> keyValue in DebugSkillListController.sortNameEffectDic)
        {
            if (keyValue.Value == effectPopupList.value)
            {
                return keyValue.Key;
            }
        }
        return 0;
    }

    public override void Awake()
    {
        effectPopupList.items.Clear();
        foreach (KeyValuePair<int, string> keyValue in DebugSkillListController.sortNameEffectDic)
        {
            effectPopupList.items.Add(keyValue.Value);
        }
    }
}
