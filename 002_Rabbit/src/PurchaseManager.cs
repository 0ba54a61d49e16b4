/*
 * Drives the shop entry flow that comes before the store screen. It shows an optional low-balance
 * prompt, then checks the store-open config, then asks for a birthday when the cached user has
 * none. After that it starts the base class's store initialisation, with RequestShopTopIndex as
 * the next step. That step fetches the shop list from the server and opens the purchase dialog,
 * first asking for confirmation when the server flags a purchase limit. PurchaseStart stores the
 * caller's completion callback in a field so it survives the birthday and network round trips.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseManager : PurchaseManagerBase{
    /// <summary>
    /// PurchaseStart sets this and OnSuccessShopTopIndex and PurchaseEnd read it later; each
    /// PurchaseStart that passes the open check replaces the previous value.
    /// </summary>
    private System.Action<bool> purchaseEndAction = null;//購入完了後の処理

    /// <summary>
    /// 輝煌石不足確認ダイアログ表示
    /// </summary>
    public void PurchaseCheakModal(System.Action<bool> purchseEndAction = null){
        // The decide button forwards to PurchaseStart with the same callback, so confirming here
        // behaves like calling PurchaseStart directly.
        DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MST_MESSAGE.SHOP.SHOP_NOT_ENOUGH_STONE)
            .SetDecideButton(MST_MESSAGE.SHOP.PURCHASE, APP_DEFINE.SE_ID.DONE, (_) =>{
                PurchaseStart(purchseEndAction);
            });
    }

    /// <summary>
	/// 購入処理開始
    /// </summary>
    public void PurchaseStart(System.Action<bool> purchseEndAction = null){
        int flg = 1;
        // Any value other than 1 keeps the shop closed and shows a one-button notice; the callback
        // is not stored in that case.
        flg = MST_CONFING.STORE_ANDROID_OPEN_FLG;
        //購入無効
        if(flg != 1){
            DialogManager.Show<MessageDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
            .SetMessage(MST_MESSAGE.SHOP.SHOP_NOT_OPEN_MESSAGE);
            return;
        }

        //コールバック登録
        purchaseEndAction = purchseEndAction;//購入完了後の処理
        

        //生年月日入力
        if(string.IsNullOrEmpty(Cache.user.param.birthday)){
            // The store is not initialised without a birthday; this branch stops here, and
            // OnSuccessUserBirthdayIndex resumes the flow once the server accepts the date.
            ShowInputBirthdayModal();
            return;
        }

        // The base class initialises the store and resolves any unfinished receipt before it calls
        // RequestShopTopIndex as its shop-top action.
        InitPurchaseBase(RequestShopTopIndex);
    }


	/// <summary>
	/// 生年月日入力ダイアログを表示
	/// </summary>
	private void ShowInputBirthdayModal () {

		// ダイアログ表示
		DialogManager.Show<InputBirthdayDialog>()
		// 決定ボタンイベント
		.SetDecideButton (MST_MESSAGE.BUTTON.ENTRY, APP_DEFINE.SE_ID.DONE, (args) => {
			// 生年月日更新
			RequestUserBirthdayIndex ((0 >= args.Length) ? string.Empty : (string)args [0]);
		});

    }

    /// <summary>
	/// 生年月日更新
	/// </summary>
	/// <param name="birthday">生年月日</param>
	private void RequestUserBirthdayIndex (string birthday) {

		// Only a string of exactly maxBirthdayLength characters is sent. An empty value from a
		// dialog that returned no arguments also fails here, leaving the flow stopped until
		// PurchaseStart is called again.
		if (birthday.Length != APP_DEFINE.SHOP.maxBirthdayLength) {
			DialogManager.Show<MessageDialogController>()
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
			.SetMessage(MST_MESSAGE.SHOP.SHOP_FAILED_BIRTHDAY);
			return;
		}

		// 送信データ
		var data = new Dictionary<object, object> {
			{ "birthday", birthday }
		};
		// On success the response body is not read; the flow continues at the same base
		// initialisation that PurchaseStart uses.
		var access = new ApiAccess ("user/birthday/index", data, OnSuccessUserBirthdayIndex);
		AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// 生年月日更新完了
	/// </summary>
	private void OnSuccessUserBirthdayIndex (Access access, AppData response) {

        InitPurchaseBase(RequestShopTopIndex);
	}

    /// <summary>
	/// 購入一覧取得
	/// </summary>
	private void RequestShopTopIndex () {
		var data = new Dictionary<object, object> {
		};
		// The shop list request sends an empty body, and its response goes to
		// OnSuccessShopTopIndex.
		var access = new ApiAccess ("shop/top/index", data, OnSuccessShopTopIndex);
		AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
    /// <summary>
	/// 購入一覧取得完了
	/// </summary>
	private void OnSuccessShopTopIndex (Access acces, AppData response) {

		// 購入制限がかかっている
        if((int)response["action"]["payment_warning_flg"] == 1){
            // When payment_warning_flg is 1, the user must confirm before the purchase dialog
            // opens, and cancelling just closes the warning. Any other value goes straight to the
            // dialog.
            DialogManager.Show<ButtonStandardDialogController>()
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetMessage(MST_MESSAGE.SHOP.SHOP_OVER_PURCHASE, 22)
				.SetDecideButton(MST_MESSAGE.SHOP.PURCHASE, APP_DEFINE.SE_ID.DONE, (_) =>{
                    ShowPurchaseModal(response, purchaseEndAction);
                })
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE);
            return;
        }

        ShowPurchaseModal(response, purchaseEndAction);
    }


    /// <summary>
    /// 購入ダイアログ表示
    /// </summary>
    /// <param name="response"></param>
    public virtual void ShowPurchaseModal(AppData response, System.Action<bool> purchaseEndAction){
        // Virtual so subclasses can replace the dialog; this version passes only the
        // open_shop_data section of the shop-top response.
        DialogManager.Show<PurchaseDialogController>()
            .SetData(response["action"]["open_shop_data"])
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL);
    }

    /// <summary>
	/// 購入終了処理
    /// </summary>
    private void PurchaseEnd(bool isSucces){
        // With no stored callback there is nothing to notify.
        if(purchaseEndAction == null){
            return;
        }
        purchaseEndAction(true);
    }
    
}
