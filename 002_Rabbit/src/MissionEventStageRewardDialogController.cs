/*
 * Shows an event area's rewards. SetData stores the area data, and ViewActionPrep sets the title
 * labels and fills the reward list. ViewActionWillApper runs the base appear step only after the
 * list's reposition coroutine has completed.
 */
using System;
using UnityEngine;
using UniRx;

/// <summary>
/// マップ報酬
/// </summary>
public class MissionEventStageRewardDialogController : BaseDialogController
{
    [SerializeField]
    UILabel lblClearRewardTitle;
    [SerializeField]
    UILabel lblFullRewardTitle;

    public MissionEventRewardListDataView eventRewardListDataView;

    UserEventMissionAreaData viewAreaData;

    #region Path

    public override string Path { get { return "Prefabs/Dialog/Event/EventMissionStageRewardDialog"; } }

    #endregion

    public override DialogController SetData(params object[] args)
    {
        viewAreaData                = GetArgs<UserEventMissionAreaData>(0, args);
        return this;
    }

    protected override void ViewActionPrep() {
    	// lblTitle and lblClearRewardTitle are given the same text.
    	UtilComponent.SetLabel( lblTitle, MESSAGE_DEFINE.EVENT.EVENT_CONTENT_REWARD_TITLE );
        UtilComponent.SetLabel(lblFullRewardTitle, MESSAGE_DEFINE.EVENT.EVENT_AREA_CLEAR);
        UtilComponent.SetLabel(lblClearRewardTitle, MESSAGE_DEFINE.EVENT.EVENT_CONTENT_REWARD_TITLE);
        eventRewardListDataView.InitMissionGiftList(viewAreaData);
        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        // The base step runs in the completion callback. AddTo ties the subscription to this
        // gameObject, so destroying the dialog first disposes the subscription and the base step
        // never runs.
        Observable.FromCoroutine(eventRewardListDataView.RepositionCoroutine).Subscribe(_ =>
        {
        }, () =>
        {
            base.ViewActionWillApper();
        }).AddTo(gameObject);
    }
}
