/*
 * Builds the confirmation dialog for spending held event items to unlock a mission early. SetData
 * reads the unlock data, the other-mission flag, the consume and move-to-live callbacks, and the
 * event-open flag from argument positions 0 to 4. ViewActionPrep compares the held item count with
 * the required score. Based on that and the two flags, it sets the labels and wires the single
 * button to consume, to move to the live, or to close.
 */
using System;
using UnityEngine;

public class MissionEventConsumeCheckDialogController : BaseDialogController
{
    [SerializeField]
    UILabel lblStockCount;
    [SerializeField]
    UILabel lblNeedCount;
    [SerializeField]
    UILabel lblNoticeMessage;
    [SerializeField]
    GameImageView givItem;
    [SerializeField]
    ButtonComponent buttonComp;

    public EventUnlockApiData unlockData { get; private set; }
    public bool isSelectOtherMission { get; private set; }
    bool isEventOpen;

    public Action consumeAction { get; private set; }
    public Action moveLiveAction { get; private set; }

    public override string PrefabName { get { return "MissionEventConsumeCheckDialog"; } }

    public override DialogController SetData(params object[] args)
    {
        unlockData = GetArgs<EventUnlockApiData>(0, args);
        isSelectOtherMission = GetArgs<bool>(1, args);
        // The event-open flag is read from index 4, after the two callbacks at 2 and 3, so callers
        // must pass it last.
        isEventOpen = GetArgs<bool>(4, args);
        consumeAction = GetArgs<Action>(2, args);
        moveLiveAction = GetArgs<Action>(3, args);
        return this;
    }

    protected override void ViewActionPrep()
    {
        var needScore = unlockData.clearScore;
        // An item the user does not hold counts as 0.
        var nowScore = Cache.user.eventItemHaving.ContainsKey(unlockData.eventItemData.itemId) ? Cache.user.eventItemHaving[unlockData.eventItemData.itemId].itemCount : 0;
        UtilComponent.SetLabel(lblStockCount, string.Format(MESSAGE_DEFINE.EVENT.EVENT_HOLD_ITEM_FORMAT, nowScore));
        UtilComponent.SetLabel(lblNeedCount, needScore);
        givItem.LoadImageName(unlockData.eventItemData.imageUrl, false);
        // Example: a need of 10 with 12 held enables consuming. With 7 held, the notice reports a
        // shortfall of 3.
        bool isSelect = needScore <= nowScore;
        if ( isSelect == true )
        {
            // The notice is visible only when another mission is selected and the event is open.
            // Its text is still set whenever another mission is selected.
            lblNoticeMessage.SafeActive(isSelectOtherMission && isEventOpen);
            if (isSelectOtherMission)
            {
                UtilComponent.SetLabel(lblNoticeMessage, MST_MESSAGE.MISSION_EVENT.CONSUME_MODAL_RELEACE_MESSAGE);
            }
            UtilComponent.SetLabel(lblMessage, MST_MESSAGE.MISSION_EVENT.CONSUME_MODAL_MESSAGE);
            buttonComp.BtnInit(new BtnOption(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, consumeAction), ButtonComponent.Trigger.OnClick);
        }
        else
        {
            UtilComponent.SetActive(lblNoticeMessage, true);
            lblNoticeMessage.SetLabel(string.Format(MST_MESSAGE.MISSION_EVENT.CONSUME_MODAL_NOTICE_MESSAGE, unlockData.eventItemData.title, needScore - nowScore));
            // When items are short, an open event offers a button to move to the live. Otherwise
            // the button only closes the dialog.
            if (isEventOpen)
            {
                lblMessage.SetLabel(MST_MESSAGE.MISSION_EVENT.CONSUME_MODAL_MOVE_LIVE_MESSAGE);
                buttonComp.BtnInit(new BtnOption(MST_MESSAGE.MISSION_EVENT.GO_EVENT_LIVE, APP_DEFINE.SE_ID.DONE, moveLiveAction), ButtonComponent.Trigger.OnClick);
            }
            else
            {
                lblMessage.SetLabel(MST_MESSAGE.MISSION_EVENT.CONSUME_MODAL_CANNOT_COLLECT_MESSAGE);
                buttonComp.BtnInit(new BtnOption(MST_MESSAGE.COMMON.CLOSE, APP_DEFINE.SE_ID.DONE, Hide), ButtonComponent.Trigger.OnClick);
            }
        }
        ViewPreped();
    }
}
