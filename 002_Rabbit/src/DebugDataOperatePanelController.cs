/*
 * Debug panel actions that change the current user's data. Most methods fill a parameter
 * dictionary, wrap it in an ApiAccess with a test/ endpoint path and a success callback, and queue
 * it through AppMgrs.access.AccessSet with the Normal loader. The others open a modal or move to a
 * panel through AppMgrs.scene. Where a confirmation is wanted, the request is built inside the
 * DONE action of a two-button modal, so it is queued only when that button runs. No method keeps
 * state between calls; each builds a fresh dictionary and request.
 */
using System;
using System.Collections.Generic;

public class DebugDataOperatePanelController : PanelController
{
    /// <summary>
    /// Queues the purin gift request with no parameters, then shows the two-button prompt straight
    /// away rather than from the empty success callback. The prompt's DONE button moves the scene
    /// to the mail page.
    /// </summary>
    public void OnGiftPurin ()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        ApiAccess apiAccess = new ApiAccess("test/gift/purin", changeDictionary, (ServerAccess serverAccess, AppData appData) => {
        });
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.BUTTON_STANDARD, false);
        modalDispOpt.option [APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;
        modalDispOpt.option ["message"] =  "メールでプリンが届きました！\nメールに移動しますか？";
        modalDispOpt.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (ModalDisplayOption _modalDispOpt)=>{AppMgrs.scene.Next((PageDisplayOption)new MailDisplayOption(), true);});
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }


    /// <summary>
    /// Asks first; the delete request, with empty parameters and a callback that does nothing, is
    /// created and queued only inside the DONE action.
    /// </summary>
    public void OnDeleteCard ()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.BUTTON_STANDARD, false);
        modalDispOpt.option [APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;
        modalDispOpt.option ["message"] = "デッキにセットされていない\nカードを削除しますか？";
        modalDispOpt.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (ModalDisplayOption _modalDispOpt)=> {
            IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
            ApiAccess apiAccess = new ApiAccess("test/delete/index", changeDictionary, (ServerAccess serverAccess, AppData appData) => {
            });
            AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
        });
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    /// <summary>
    /// Only opens the DEBUG_GIFT_EVENT_ITEM modal with no options set; no request is sent from
    /// here.
    /// </summary>
    public void OnEventIndex()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_GIFT_EVENT_ITEM, false);
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    /// <summary>
    /// Same as OnEventIndex but opens the DEBUG_GIFT_EVENT_POINT modal.
    /// </summary>
    public void OnGiftEventPoint()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_GIFT_EVENT_POINT, false);
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    /// <summary>
    /// Moves to the DebugGiftTrastPanelDisplayOption panel; nothing is sent to the server here.
    /// </summary>
    public void OnGiftTrast()
    {
        PanelDisplayOption panelDispOpt = new DebugGiftTrastPanelDisplayOption();
        AppMgrs.scene.Next(panelDispOpt, false);
    }

    /// <summary>
    /// Sends the pins request with no parameters; the empty callback means nothing is shown on
    /// success.
    /// </summary>
    public void OnGiftPins ()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        ApiAccess apiAccess = new ApiAccess("test/pins/index", changeDictionary, (ServerAccess serverAccess, AppData appData) => {
        });
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// The confirmation message is created inside the success callback, so it appears only after
    /// the server has answered the mission reset.
    /// </summary>
    public void OnClickMissionResetButton()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        ApiAccess apiAccess = new ApiAccess("test/user/mission_reset", changeDictionary, (ServerAccess serverAccess, AppData appData) => {
            ModalDisplayOption messageModalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
            messageModalDispOpt.option ["message"] = "日課をリセットしました。";
            AppMgrs.scene.ShowModal(messageModalDispOpt, false, true);
        });
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }


    /// <summary>
    /// Opens the reset modal with a one-item event type list, BINGO_STORY, passed under the option
    /// key eventType.
    /// </summary>
    public void OnResetBingo()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_RESET_BINGO, false);
        List<APP_DEFINE.EVENT.EVENT_TYPE> eventType = new List<APP_DEFINE.EVENT.EVENT_TYPE>();
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY);
        modalDispOpt.option ["eventType"] = eventType;
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    /// <summary>
    /// Reuses the DEBUG_RESET_BINGO modal but passes MISSION, AREA_MISSION and TOUR as the
    /// eventType list.
    /// </summary>
    public void OnResetMiisonEvent()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.DEBUG_RESET_BINGO, false);
        List<APP_DEFINE.EVENT.EVENT_TYPE> eventType = new List<APP_DEFINE.EVENT.EVENT_TYPE>();
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.MISSION);
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.AREA_MISSION);
        eventType.Add(APP_DEFINE.EVENT.EVENT_TYPE.TOUR);
        modalDispOpt.option ["eventType"] = eventType;
        AppMgrs.scene.ShowModal(modalDispOpt, false, true);
    }

    /// <summary>
    /// Adds an area clear mission for the fixed event_id 800 and area 1. ClearMap2 to ClearMap6
    /// send the same request and differ only in area_id.
    /// </summary>
    public void ClearMap1()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        changeDictionary.Add("event_id", 800);
        changeDictionary.Add ("area_id", 1);
        ApiAccess apiAccess = new ApiAccess("test/event/add_area_clear_mission", changeDictionary, (ServerAccess serverAccess, AppData appData) => {});
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// Same request as ClearMap1, for area 2.
    /// </summary>
    public void ClearMap2()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        changeDictionary.Add("event_id", 800);
        changeDictionary.Add ("area_id", 2);
        ApiAccess apiAccess = new ApiAccess("test/event/add_area_clear_mission", changeDictionary, (ServerAccess serverAccess, AppData appData) => {});
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// Same request as ClearMap1, for area 3.
    /// </summary>
    public void ClearMap3()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        changeDictionary.Add("event_id", 800);
        changeDictionary.Add ("area_id", 3);
        ApiAccess apiAccess = new ApiAccess("test/event/add_area_clear_mission", changeDictionary, (ServerAccess serverAccess, AppData appData) => {});
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// Same request as ClearMap1, for area 4.
    /// </summary>
    public void ClearMap4()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        changeDictionary.Add("event_id", 800);
        changeDictionary.Add ("area_id", 4);
        ApiAccess apiAccess = new ApiAccess("test/event/add_area_clear_mission", changeDictionary, (ServerAccess serverAccess, AppData appData) => {});
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// Same request as ClearMap1, for area 5.
    /// </summary>
    public void ClearMap5()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        changeDictionary.Add("event_id", 800);
        changeDictionary.Add ("area_id", 5);
        ApiAccess apiAccess = new ApiAccess("test/event/add_area_clear_mission", changeDictionary, (ServerAccess serverAccess, AppData appData) => {});
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// Same request as ClearMap1, for area 6.
    /// </summary>
    public void ClearMap6()
    {
        IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
        changeDictionary.Add("event_id", 800);
        changeDictionary.Add ("area_id", 6);
        ApiAccess apiAccess = new ApiAccess("test/event/add_area_clear_mission", changeDictionary, (ServerAccess serverAccess, AppData appData) => {});
        AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
}
