/*
 * Runs three paid expansions: character slots, material storage and member storage. Each flow
 * checks the cap, then the paid stones, then shows a confirm dialog with before and after values
 * and the cost. On decide it calls the server and shows a result message. Expand stores the
 * caller's four actions in fields and picks the flow, and each outcome ends in Callback, which
 * runs the matching stored action if set. The isAccess flag is shared by all flows, and a later
 * Expand call replaces the actions of an earlier one.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopExpandManager
{

    /// <summary>
    /// Outcomes reported to the caller; Success is 1, so Failed, ReachExpand and Cancel are 2, 3
    /// and 4.
    /// </summary>
    private enum CallbackType
    {
        Success = 1,   //成功時
        Failed,        //失敗時
        ReachExpand,    //拡張限界時
        Cancel,         //キャンセル
    }
    /// <summary>
    /// Set when an increment request is sent and cleared in its success or quit path; while it is
    /// set, the three modal methods return without showing anything.
    /// </summary>
    private bool isAccess;
    /// <summary>
    /// Overwritten by every Expand call, including with null, so an omitted action clears the one
    /// from a previous call.
    /// </summary>
    private Action successCallback = null;
    private Action failedCallback = null;
    private Action reachExpandLimitCallback = null;
    private Action cancelCallback = null;

    //コールバック
    private void Callback(CallbackType type)
    {
        // Runs only the action stored for this outcome, and skips it silently when it is null.
        switch (type)
        {
            case CallbackType.Success:
                if (successCallback != null) { successCallback(); }
                break;
            case CallbackType.Failed:
                if (failedCallback != null) { failedCallback(); }
                break;
            case CallbackType.ReachExpand:
                if (reachExpandLimitCallback != null) { reachExpandLimitCallback(); }
                break;
            case CallbackType.Cancel:
                if (cancelCallback != null) { cancelCallback(); }
                break;

        }

    }

    //キャラの拡張
    public void Expand(APP_DEFINE.SHOP.TRANSITION_TYPE type, Action success = null, Action failed = null, Action reachExpandLimit = null, Action cancel = null)
    {
        successCallback = success;
        failedCallback = failed;
        reachExpandLimitCallback = reachExpandLimit;
        cancelCallback = cancel;

        // Any transition type other than these three reports Cancel at once, without showing a
        // dialog.
        switch (type)
        {
            case APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_IDOL:
                ExtensionModal();
                break;
            case APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_MATERIAL_STORAGE:
                MaterialStorageExtensionModal();
                break;
            case APP_DEFINE.SHOP.TRANSITION_TYPE.EXPAND_MEMBER_STORAGE:
                ExpandMemberStorageModal();
                break;
            default:
                Callback(CallbackType.Cancel);
                break;
        }

    }
    /// <summary>
    /// *************** BEGIN アイドル保管箱拡張処理 ***************
    /// </summary>
    /// 
    private void ExtensionModal()
    {
        // While a request is in flight the call is ignored and no outcome is reported.
        if (isAccess) { return; }



        //拡張上限の場合
        if (Cache.user.param.charaMax >= MST_CONFING.MAX_CARD)
        {
            // The cap has been reached, so only an OK dialog is shown, and the caller receives
            // ReachExpand when it is pressed.
            MessageDialogController mdiag = DialogManager.Show<MessageDialogController>(false);

            mdiag.SetMessage(MST_MESSAGE.SHOP_MAX_CARD);
            mdiag.SetDecideButton(
                name: MST_MESSAGE.BUTTON.OK,
                seId: APP_DEFINE.SE_ID.DONE,
                callback:(object[] args) => Callback(CallbackType.ReachExpand));
            return;

        }
        //課金がなければ課金を促す
        int paidCoin = Cache.user.param.paidCoinSum;
        // Compares the paid stone total with the price. When it is short, the purchase check modal
        // opens and this flow reports no outcome.
        if (paidCoin < APP_DEFINE.SHOP.needExtensionPurchase)
        {
            AppMgrs.purchase.PurchaseCheakModal(null);
            return;
        }
        // Indices 0 and 1 are read below, so the list must hold at least two entries; their sum
        // and the second entry fill the cost part of the message.
        List<int> costList = UtilComponent.GetAfterConsumedStoneCountList(APP_DEFINE.SHOP.needExtensionPurchase);

        // Decide sends the increment request and cancel reports Cancel. The chained result is cast
        // back to ExtensionDialogController to reach its labels.
        ExtensionDialogController extensionDialog = DialogManager.Show<ExtensionDialogController>(false)
            .SetTitle(string.Format(MST_MESSAGE.SHOP_PURCHASE_CARD, APP_DEFINE.SHOP.needExtensionPurchase))
            .SetDecideButton(
                name: MST_MESSAGE.BUTTON.INCREMENT,
                seId: APP_DEFINE.SE_ID.DONE,
                callback: (object[] args) => ApiCardIncrement())
            .SetCancelButton(
                name: MESSAGE_DEFINE.BUTTON.CANCEL,
                seId: APP_DEFINE.SE_ID.CANCEL,
                callback: (object[] args) => Callback(CallbackType.Cancel)) as ExtensionDialogController;

        // Shows the current capacity and the capacity after expansion; for example, charaMaxCount
        // 100 with INCREMENT_MAX_CARD 10 gives 100 and 110.
        extensionDialog.charaText
            .SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_MY_PURCHASE_CARD, Cache.user.param.charaMaxCount, Cache.user.param.charaMaxCount + MST_CONFING.INCREMENT_MAX_CARD));
        // Arguments in order: the paid total, Cache.user.param.paidCoin, the two cost entries
        // summed, then the second entry alone.
        extensionDialog.parchesText
            .SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_CONSUME_STONE, paidCoin, Cache.user.param.paidCoin, costList[0] + costList[1], costList[1]));
        extensionDialog.extensionCountText
            .SetLabel(MST_MESSAGE.SHOP.SHOP_EXTENSION_CARD);
    }

    // Card Increment
    private void ApiCardIncrement()
    {
        // Marks the request as running so repeated taps on the modal methods are ignored until
        // success or quit clears the flag.
        isAccess = true;
        if (AppMgrs.access.isProcess) { return; }

        // The request carries an empty parameter dictionary.
        IDictionary<object, object> param = new Dictionary<object, object>();

        ApiAccess api = new ApiAccess("user/card/count/increment", param,
            successAction: (ServerAccess access, AppData resultData) => ApiSuccessCardIncrement(access, resultData),
            quitAction: (Access accessError) => {
                // Cleared before reporting Failed, so a handler that calls Expand again is not
                // blocked.
                isAccess = false;
                Callback(CallbackType.Failed);
            });
        api.AddSaveResponseToken();
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void ApiSuccessCardIncrement(Access access, AppData resultData)
    {
        isAccess = false;
        // Records the stone spend with the same price that was checked before the dialog.
        APP_DEFINE.METAPS.TrackSpendStone(APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CARD_INCREMENT, APP_DEFINE.SHOP.needExtensionPurchase);


        MessageDialogController mdiag = DialogManager.Show<MessageDialogController>(false);
        mdiag.SetMessage(MST_MESSAGE.SHOP_EXTENTION_CARD);
        // Success is reported only after the user closes the result message, not when the response
        // arrives.
        mdiag.SetDecideButton(
            name: MST_MESSAGE.BUTTON.OK,
            seId: APP_DEFINE.SE_ID.DONE,
            callback: (object[] args) => Callback(CallbackType.Success));
    }
    /// <summary>
    /// *************** END アイドル保管箱拡張処理 ***************
    /// </summary>


    /// <summary>
    /// *************** BEGIN 素材保管箱拡張処理 ***************
    /// </summary>
    /// 
    private void MaterialStorageExtensionModal()
    {
        // Same guard as the character flow: ignored while a request is in flight.
        if (isAccess) { return; }

        //最大拡張上限に到達していた時
        if (Cache.user.param.materialStorageMax >= MST_CONFING.MAX_MATERIAL_STORAGE)
        {
            // The material storage cap has been reached, so only an OK dialog is shown, leading to
            // ReachExpand.
            MessageDialogController mdiag = DialogManager.Show<MessageDialogController>(false);
            mdiag.SetMessage(MST_MESSAGE.SHOP_MAX_MATERIAL_STORAGE);
            mdiag.SetDecideButton(
                name: MST_MESSAGE.BUTTON.OK,
                seId: APP_DEFINE.SE_ID.DONE,
                callback: (object[] args) => Callback(CallbackType.ReachExpand));
            return;

        }
        //有償コインが足りない
        int paidCoin = Cache.user.param.paidCoinSum;
        // Uses the material storage price; when the paid stones are short, the purchase check
        // modal opens with no outcome reported.
        if (paidCoin < MST_CONFING.EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN)
        {
            AppMgrs.purchase.PurchaseCheakModal(null);
            return;
        }

        //必要石数
        List<int> costList = UtilComponent.GetAfterConsumedStoneCountList(MST_CONFING.EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN);
        // The same dialog as the character flow, but decide calls the material storage endpoint.
        ExtensionDialogController extensionDialog = DialogManager.Show<ExtensionDialogController>(false)
            .SetTitle(string.Format(MST_MESSAGE.SHOP_PURCHASE_MATERIAL_STORAGE, MST_CONFING.EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN))
            .SetDecideButton(
                name: MST_MESSAGE.BUTTON.INCREMENT, 
                seId: APP_DEFINE.SE_ID.DONE, 
                callback: (object[] args) => ApiMaterialStorageIncrement())
            .SetCancelButton(
                name: MESSAGE_DEFINE.BUTTON.CANCEL, 
                seId: APP_DEFINE.SE_ID.CANCEL, 
                callback: (object[] args) => Callback(CallbackType.Cancel)) as ExtensionDialogController;

        // Reuses the character slot message template with material storage values: the current
        // max, and the max plus EXPAND_MAX_MATERIAL_STORAGE.
        extensionDialog.charaText
            .SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_MY_PURCHASE_CARD, Cache.user.param.materialStorageMax, Cache.user.param.materialStorageMax + MST_CONFING.EXPAND_MAX_MATERIAL_STORAGE));
        extensionDialog.parchesText
            .SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_CONSUME_STONE, paidCoin, Cache.user.param.paidCoin, costList[0] + costList[1], costList[1]));
        extensionDialog.extensionCountText
            .SetLabel(MST_MESSAGE.SHOP.SHOP_EXTENSION_MATERIAL_STORAGE);
    }

    private void ApiMaterialStorageIncrement()
    {
        // Set before sending; only the success or quit path below clears it.
        isAccess = true;
        if (AppMgrs.access.isProcess) { return; }

        IDictionary<object, object> param = new Dictionary<object, object>();
        // api 送る処理
        ApiAccess api = new ApiAccess("user/card/count/expand_material_storage", param,
            successAction: (ServerAccess access, AppData resultData) => ApiSuccessMaterialStorageIncrement(access, resultData),
            quitAction: (Access accessError) => {
                // Cleared before reporting Failed, as in the other two flows.
                isAccess = false;
                Callback(CallbackType.Failed);
            });
        api.AddSaveResponseToken();
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
    private void ApiSuccessMaterialStorageIncrement(Access access, AppData resultData)
    {
        isAccess = false;
        // Logged under the card increment subcategory, as in the character flow, but with the
        // material storage price.
        APP_DEFINE.METAPS.TrackSpendStone(APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CARD_INCREMENT, MST_CONFING.EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN);


        MessageDialogController mdiag = DialogManager.Show<MessageDialogController>(false);
        mdiag.SetMessage(MST_MESSAGE.SHOP_EXTENTION_MATERIAL_STORAGE);
        // The caller's success action waits for the OK on this message.
        mdiag.SetDecideButton(
            name: MST_MESSAGE.BUTTON.OK,
            seId: APP_DEFINE.SE_ID.DONE,
            callback: (object[] args) => Callback(CallbackType.Success));



    }

    /// <summary>
    /// *************** END 素材保管箱拡張処理 ***************
    /// </summary>



    /// <summary>
    /// *************** BEGIN メンバー保管箱拡張処理 ***************
    /// </summary>

    /// メンバー保管用の API　叩く処理
    private void ApiMemberStorageIncrement()
    {
        // Set before sending; only the success or quit path below clears it.
        isAccess = true;
        if (AppMgrs.access.isProcess) { return; }

        IDictionary<object, object> param = new Dictionary<object, object>();

        ApiAccess api = new ApiAccess("card/storage/expand", param,
            successAction: (ServerAccess access, AppData resultData) => ApiSuccessMemberStorageIncrement(access, resultData),
            quitAction: (Access accessError) => {
                isAccess = false;
                Callback(CallbackType.Failed);
            });
        api.AddSaveResponseToken();
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// メンバーストレージの拡張　API　成功した時に実行する処理
    private void ApiSuccessMemberStorageIncrement(Access access, AppData resultData)
    {
        // Logged under its own member storage subcategory with the member storage price.
        APP_DEFINE.METAPS.TrackSpendStone(APP_DEFINE.METAPS.SUBCATEGORY_MEMBER_STORAGE_INCREMENT, MST_CONFING.MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE);

        MessageDialogController mdiag = DialogManager.Show<MessageDialogController>(false);
        mdiag.SetMessage(MST_MESSAGE.SHOP_EXPAND_MEMBER_STORAGE_SUCCESS);
        mdiag.SetDecideButton(
            name: MST_MESSAGE.BUTTON.OK,
            seId: APP_DEFINE.SE_ID.DONE,
            callback: (object[] args) => Callback(CallbackType.Success));

        // Here the flag is cleared after the result dialog has been set up, not before.
        isAccess = false;
    }

    /// メンバー保管箱拡張処理
    private void ExpandMemberStorageModal()
    {
        // Ignored while any expansion request is in flight.
        if (isAccess) { return; }

        // 最大拡張上限に達していた時
        if (Cache.user.param.charaStorageMax >= MST_CONFING.MEMBER_STORAGE_EXPAND_MAX_VALUE)
        {
            // Button name and sound are passed by position here; only the callback is named.
            MessageDialogController mdiag = DialogManager.Show<MessageDialogController>(false);
            mdiag.SetMessage(MST_MESSAGE.CHARA.NOTICE_CANNOT_EXPAND_CHARA_STORAGE);
            mdiag.SetDecideButton(
                MST_MESSAGE.BUTTON.OK,
                APP_DEFINE.SE_ID.DONE,
                callback: (object[] args) => Callback(CallbackType.ReachExpand));
            return;
        }

        // 有償石が足りない 
        int paidCoin = Cache.user.param.paidCoinSum;
        // Checks the paid stone total against the member storage price; when it is short, only the
        // purchase check modal opens.
        if (paidCoin < MST_CONFING.MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE)
        {
            AppMgrs.purchase.PurchaseCheakModal(null);
            return;
        }

        // 必要石数
        List<int> costList = UtilComponent.GetAfterConsumedStoneCountList(MST_CONFING.MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE);
        // Decide calls the member storage endpoint, and cancel reports Cancel.
        ExtensionDialogController extensionDialog = DialogManager.Show<ExtensionDialogController>(false)
            .SetTitle(string.Format(MST_MESSAGE.SHOP_PURCHASE_MEMBER_STORAGE, MST_CONFING.MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE))
            .SetDecideButton(
                name: MST_MESSAGE.BUTTON.INCREMENT, 
                seId: APP_DEFINE.SE_ID.DONE, 
                callback: (object[] args) => ApiMemberStorageIncrement())
            .SetCancelButton(
                name: MESSAGE_DEFINE.BUTTON.CANCEL, 
                seId: APP_DEFINE.SE_ID.CANCEL, 
                callback: (object[] args) => Callback(CallbackType.Cancel)) as ExtensionDialogController;

        // The after-value adds MEMBER_STORAGE_EXPAND_VALUE, while the cap check above compares
        // against MEMBER_STORAGE_EXPAND_MAX_VALUE.
        extensionDialog.charaText
            .SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_MY_PURCHASE_CARD, Cache.user.param.charaStorageMax, Cache.user.param.charaStorageMax + MST_CONFING.MEMBER_STORAGE_EXPAND_VALUE));
        extensionDialog.parchesText
            .SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_CONSUME_STONE, paidCoin, Cache.user.param.paidCoin, costList[0] + costList[1], costList[1]));
        extensionDialog.extensionCountText
            .SetLabel(MST_MESSAGE.SHOP.SHOP_EXPAND_MEMBER_STORAGE);
    }

    /// *************** END メンバー保管箱拡張処理 ***************


}
