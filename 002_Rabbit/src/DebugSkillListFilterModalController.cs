/*
 * On the done button, hides the modal, then passes the chosen activation type and effect code to
 * the callback stored on its DebugSkillFilterModalDisplayOption. If the display option is of
 * another type, nothing is reported.
 */
using UnityEngine;

public class DebugSkillListFilterModalController : ModalController
{
    public DebugSkillListEffectPopupList effectPopupList;
    public DebugSkillListActivePopupList activepopupList;
    protected override void ViewActionWillApper()
    {
        base.ViewActionWillApper();
    }

    /// <summary>
    /// Button actions
    /// </summary>
    public void OnDoneButton()
    {
        HideModal(null);

        var skillListData = modalDispOpt as DebugSkillFilterModalDisplayOption;

        if (skillListData != null)
        {
            skillListData.debugSkillListFilterEndCallback(activepopupList.GetSelectActiveType(), effectPopupList.GetSelectEffectType());
        }
    }
}
