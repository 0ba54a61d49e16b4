/*
 * Shows a message that formats the map name, found by the option's event id and map id, and fires
 * the animator's start trigger each time the view appears.
 */
using UnityEngine;

public class AppealEventUseItemMapOpenModalController : ModalController
{
    const string ANIM_START = "animStart";

    #region UnitySerializeField

    [SerializeField]
    Animator _animator;

    [SerializeField]
    UILabel _lblMessage;

    [SerializeField, Multiline]
    string _messageFormat;

    #endregion

    protected override void ViewActionPrep()
    {
        UIInit();
        base.ViewActionPrep();
    }

    void UIInit()
    {
        var dispOpt = (AppealEventUseItemMapOpenModalDisplayOption)modalDispOpt;
        // The master table is indexed first by event id and then by map id.
        var mapData = Cache.mst.eventAppealMapData[dispOpt._eventId][dispOpt._mapId];

        var message = string.Format(_messageFormat, mapData.mapName);


        UtilComponent.SetLabel(_lblMessage, message);
    }

    protected override void ViewActionWillApper()
    {
        StartAnim();
        base.ViewActionWillApper();
    }

    void StartAnim()
    {
        // The animator is optional; without it the modal appears with no start animation.
        if (_animator != null)
        {
            _animator.SetTrigger(ANIM_START);
        }
    }
}
