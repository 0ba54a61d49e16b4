/*
 * Debug panel actions for event data. Most methods open debug modals or change scene through
 * AppMgrs.scene. OnResetServerCache sends a test/ API request through AppMgrs.access, and
 * OnResetRunGameData writes straight into Cache.kvsUser. OnLocalNotice schedules an Android local
 * notification from a number typed into a text input modal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebugEventDataPanelController : PanelController
{
    public void OnEventIndex()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_GIFT_EVENT_ITEM, false);
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    public void OnGiftEventPoint()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_GIFT_EVENT_POINT, false);
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    public void OnResetBingo()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_RESET_BINGO, false);
        List<APP_DEFINE.EVENT.EVENT_TYPE> eventType = new List<APP_DEFINE.EVENT.EVENT_TYPE>();
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY);
        modalDispOpt.option ["eventType"] = eventType;
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    /// <summary>
    /// Same modal as OnResetBingo, listing MISSION, AREA_MISSION, TOUR and APPEAL under eventType.
    /// </summary>
    public void OnResetMiisonEvent()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_RESET_BINGO, false);
        List<APP_DEFINE.EVENT.EVENT_TYPE> eventType = new List<APP_DEFINE.EVENT.EVENT_TYPE>();
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.MISSION);
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.AREA_MISSION);
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.TOUR);
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.APPEAL);
        modalDispOpt.option ["eventType"] = eventType;
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    public void OnClearMission()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_CLEAR_MISSION, false);
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    /// <summary>
    /// Asks for a delay in seconds, prefilled with 10. The DONE action reads the typed text through
    /// the modal controller stored on opt.
    /// </summary>
    public void OnLocalNotice()
    {
        ModalDisplayOption opt = new ModalDisplayOption (PREFAB_PATH.MODAL.TEXT_INPUT_MODAL, false);
        opt.option ["message"] = "何秒後に通知を行いますか？";
        opt.option ["inputText"] = "10";
        opt.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (ModalDisplayOption _modalDispOpt)=>{
            TextInputModalController textInputModalController = (TextInputModalController)opt.Modal;
            int delayTime;
            // Input that is not a number fails TryParse, so nothing is scheduled and no message is
            // shown. Input 10 gives notifyTime = DateTime.Now plus 10 seconds, and a negative
            // number gives a time before now.
            if (int.TryParse(textInputModalController.uiInput.label.text, out delayTime))
            {
                DateTime notifyTime = DateTime.Now.AddSeconds (delayTime);

                string noticeMessage ="noticeMessage!";
                int mIconId = 10;
                LocalNotificationAndroid ln = new LocalNotificationAndroid (notifyTime,"タイトル","ticker!", noticeMessage, mIconId);
                ln.SetLocalNotification ();
            }
        });
        AppMgrs.scene.ShowModal(opt, false, true);
    }


    /// <summary>
    /// Moves to the run game page and opens it on RunGameTitlePanelDisplayOption.
    /// </summary>
    public void OnRunGame()
    {
        AppMgrs.scene.Next ((PageDisplayOption)new RunGameDisplayOption (), (PanelDisplayOption)new RunGameTitlePanelDisplayOption(), true);
    }

    /// <summary>
    /// Resets only the local run game values: the special-event flag and play count become 0, and
    /// the seen clear rank map becomes empty. Scores stay, and the message says so.
    /// </summary>
    public void OnResetRunGameData()
    {
        Cache.kvsUser.kvsData[AppKvsUser.KEY.LOOKED_SP_EVENT] = (TreeData) 0;
        Cache.kvsUser.kvsData[AppKvsUser.KEY.RUN_GAME_PLAY_COUNT] = (TreeData) 0;
        Cache.kvsUser.kvsData[AppKvsUser.KEY.RUN_GAME_LOOK_CLEAR_RANK] = TreeData.Map;

        ModalDisplayOption messageModalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
        messageModalDispOpt.option ["message"] = "スコアはまだリセットできないよ";
        AppMgrs.scene.ShowModal(messageModalDispOpt, false, true);
    }

    /// <summary>
    /// Deletes the server cache for the fixed event_id 1000; the message modal is shown only from
    /// the success callback.
    /// </summary>
    public void OnResetServerCache()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        changeDictionary ["event_id"] = 1000;
        ApiAccess apiAccess = new ApiAccess("test/cache/delete_event", changeDictionary, (ServerAccess serverAccess, AppData appData) => {
            ModalDisplayOption messageModalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
            messageModalDispOpt.option ["message"] = "リセットしたよ";
            AppMgrs.scene.ShowModal(messageModalDispOpt, false, true);
        });
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
}
