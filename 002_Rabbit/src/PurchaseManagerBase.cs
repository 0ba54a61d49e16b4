/*
 * Runs the store purchase life cycle around a server-side transaction. InitPurchaseBase stores the
 * caller's actions and initialises the store. A successful init queries every shop master product
 * with osType 2, and any product still holding a receipt is resent through commit or recovery
 * before the shop-top action runs. A new purchase goes through prepare, confirmation, begin, the
 * store purchase, then commit and consume, with a cancel request when the store purchase fails.
 * The asynchronous steps share shopData, proceccingProduct and proceccingTransactionId; the
 * purchase log in Cache.kvsUser is written at begin and cleared after consume or failure.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PurchaseManagerBase : ContentsBehaviour {
    /// <summary>
    /// InitPurchaseBase sets these three actions. shopTopAction continues when nothing is pending,
    /// resendRecieptSuccessAction runs after a resent receipt is consumed, and unpurchasableAction
    /// runs when the store cannot be used or a purchase is refused.
    /// </summary>
    private Action shopTopAction = null;
    private Action resendRecieptSuccessAction = null;
    private Action unpurchasableAction = null;

    /// <summary>
    /// Set when a purchase begins or looked up by ReSetShopData; it is read only for the price
    /// passed to TrackPurchase after a successful commit.
    /// </summary>
    private MstShopData shopData = null;
    /// <summary>
    /// Holds the product and transaction being handled; the consume callbacks read
    /// proceccingProduct to clear its purchase log entry.
    /// </summary>
    private ProductInfo proceccingProduct = null;
    private string proceccingTransactionId = null;

    /// <summary>
    /// Guards ShowPurchaseCancelModal so the cancel message appears at most once per
    /// InitPurchaseBase call.
    /// </summary>
    private bool isFailedComplete = false;
    private bool showUnpurchasableModal = false;

    /// <summary>
    /// Fills shopData only while it is null, by scanning the shop master for a matching
    /// productionId. If several entries match, the last one scanned wins; if none match, shopData
    /// stays null and TrackPurchase is skipped.
    /// </summary>
    private void ReSetShopData(ProductInfo product) {
        if( null == shopData ) {
            var shopList = Cache.mst.shop;
            foreach(var keyValuePair in shopList ) {
                if(product.productId == keyValuePair.Value.productionId) {
                    shopData = keyValuePair.Value;
                }
            }
        }
    }

    #region プライベートメソッド
    /// <summary>
    /// メッセージモーダル表示
    /// </summary>
    /// <param name="message">表示するメッセージ.</param>
    private void ShowMessageModal(string message, Action doneAction = null){
        //メッセージダイアログ表示
        DialogManager.Show<ButtonStandardDialogController>()
        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
        .SetMessage(message)
        .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) => {
            // doneAction is optional; with null the button just closes the dialog.
            if(doneAction != null) {
                doneAction();
            }
        });
    }
    #endregion
    
    //購入処理開始
    public void InitPurchaseBase(Action shopTopAction, Action resendRecieptSuccessAction = null, Action unpurchasableAction = null, bool showUnpurchasableModal = true){
        // The actions go into fields because OnInitialized and the later network and store
        // callbacks read them from there, not from parameters.
        this.shopTopAction = shopTopAction;
        this.resendRecieptSuccessAction = resendRecieptSuccessAction;
        this.unpurchasableAction = unpurchasableAction;
        this.showUnpurchasableModal = showUnpurchasableModal;
        // Resetting this flag re-arms the one-time cancel message for the new purchase session.
        isFailedComplete = false;

        Cache.purchase.InitPurchase(OnInitialized);
    }

    private void OnInitialized(bool purchasable) {
        AppDebug.Log("[Purchase] purchasable = " + purchasable);

        //success
        if (purchasable){
            // Only master entries whose osType equals 2 are queried. Each starts with an empty
            // transaction ID, and a pending purchase is recognised later by its receipt.
            int android = 2;
            //購入処理開始
            var alllProducts = new List<ProductInfo>();
            foreach(var item in Cache.mst.shop){
                if(android != item.Value.osType){
                    continue;
                }
                var productInfo = new ProductInfo(item.Value.productionId, string.Empty);
                alllProducts.Add(productInfo);
            }
            Cache.purchase.CheckItemConsumed(alllProducts.ToArray(), QueryInventorySucceededEvent, QueryInventoryFailedEvent);
        } else {
            // When the store cannot be initialised, showUnpurchasableModal (true by default)
            // decides the path: either a message that runs unpurchasableAction on close, or a
            // direct call to unpurchasableAction.
            if(showUnpurchasableModal) {
                ShowMessageModal( MST_MESSAGE.SHOP.SHOP_PURCHAASE_INIT_FAILED, unpurchasableAction );
            } else if(unpurchasableAction != null) {
                unpurchasableAction();
            }
        }
    }

    /// <summary>
    /// 未完了情報
    /// </summary>
    private void QueryInventorySucceededEvent(ProductInfo[] products){
        foreach (ProductInfo product in products){
            // A non-empty receipt marks a purchase that was paid but not consumed. Only the first
            // such product is handled per pass, and shopTopAction is not called in that pass.
            if (product.receipt.Length > 0){
                AppDebug.Log("productID:" + product.productId + ", transaction=" + product.transactionId);
                // When the store result has no transaction ID, the ID saved in the purchase log at
                // begin time is used. If neither exists, RequestShopTransactionCommit switches to
                // the recovery endpoint.
                if(string.IsNullOrEmpty(product.transactionId) && Cache.kvsUser.purchaseLog.ContainsKey(product.productId)){
					AppDataDump.DumpData(Cache.kvsUser.purchaseLog[product.productId]);
					product.transactionId = (string)Cache.kvsUser.purchaseLog[product.productId]["transaction_id"];
					AppDebug.Log(product.transactionId);
				}
				proceccingProduct = product;
                proceccingTransactionId = product.transactionId;
                ShowResendRecieptModal(product);
                return;
            }
        }

        // Reached only when no product has a pending receipt, so leftover log entries are cleared
        // before the shop top opens.
        Cache.kvsUser.ResetPurchaseLog();
        if(shopTopAction != null) {
            shopTopAction();
        }
    }
    
    /// <summary>
    /// A failed query shows the error text and stops there; shopTopAction is not run.
    /// </summary>
    private void QueryInventoryFailedEvent(string error){
		ShowMessageModal(error);
    }

    /// <summary>
    /// レシートの再送確認モーダルを表示
    /// </summary>
    /// <param name="product">輝煌石パック情報</param>
	private void ShowResendRecieptModal(ProductInfo product){
		DialogManager.Show<ButtonStandardDialogController>()
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
				.SetMessage(MST_MESSAGE.SHOP.SHOP_RETRY_PURCHASE_TEXT)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) =>{
                    // The dialog has a single button, so closing it always resends the receipt.
                    RequestShopTransactionCommit(product);
                });
    }

    /// <summary>
    /// トランザクションの復旧
    /// </summary>
    /// <param name="product">輝煌石パック情報</param>
	private void RequestShopTransactionCommit(ProductInfo product){
        //Loaderを消しておく
        AppMgrs.access.HideLoader( APP_DEFINE.ACCESS.LOADER_TYPE.Normal );

        // shopData may not be set on this path, so it is looked up from the product ID for
        // TrackPurchase.
        ReSetShopData(product);

		var data = new Dictionary<object, object> {
			{ "receipt", product.receipt },
			{ "signature", product.signature },
			{ "transaction_id", product.transactionId },
		};
		// The store consume starts on server success. TrackPurchase runs in the same callback
		// without waiting for the consume result; itemPriceName must parse as an int, or int.Parse
		// throws.
		Action<ServerAccess, AppData> apiSuccess = (request, response) => {
			Cache.purchase.ConsumeItem(product, ConsumePurchaseSucceededEvent, null);

            if(shopData != null) {
                AppDebug.Log("MetapsAnalyticsScript.TrackPurchase");
                APP_DEFINE.METAPS.TrackPurchase(product.productId, int.Parse(shopData.itemPriceName));
                AppDebug.Log("MetapsAnalyticsScript.TrackPurchaseEnd");
            }
		};
		
        //購入できなかったとき
        Action<ServerAccess, AppData> apiFailed = (request, response) => {
			ShopTransactionCommitFailedEvent(request, response, product);
		};
		
        var url = "shop/transaction/commit";
        // An empty transaction ID means neither the store nor the purchase log had one, so the
        // recovery endpoint receives the same body instead of commit.
        if(string.IsNullOrEmpty(product.transactionId)){
			AppDebug.Log("Use Recovery API");
			url = "shop/transaction/recovery";
		}
		var access = new ApiAccess (url, data, apiSuccess, null, apiFailed);
		AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
    /// <summary>
    /// Clears the log entry for proceccingProduct, which QueryInventorySucceededEvent set on this
    /// path, then shows the resend-complete message; closing it runs resendRecieptSuccessAction.
    /// </summary>
    private void ConsumePurchaseSucceededEvent(){
        AppDebug.Log("RetryConsumeSuccessed" + proceccingProduct);
        Cache.kvsUser.EndPurchaseLog(proceccingProduct);
        AppDebug.Log("RetryConsumeSuccessed");
        DialogManager.Hide();
        ShowMessageModal(MST_MESSAGE.SHOP.SHOP_RETRY_PURCHASE_COMMIT, resendRecieptSuccessAction);
    }
    /// <summary>
    /// クリスタパック購入トランザクション作成
    /// </summary>
    /// <param name="mstShop"></param>
    public void RequestShopTransactionPrepareIndex(MstShopData mstShop){
        var data = new Dictionary<object, object> {
			{ "shop_id", mstShop.shopId },
		};
		// First step of a new purchase: the server issues a transaction ID for the shopId, which
		// is stored and handed to the confirmation dialog.
		Action<ServerAccess, AppData> apiSuccess = (request, response) => {
			var transactionId = (string)response["action"]["transaction_id"];
            proceccingTransactionId = transactionId;
            ShowPurchaseCheckModal(mstShop, transactionId);
        };
        var access = new ApiAccess ("shop/transaction/prepare/index", data, apiSuccess);
        AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// 購入中モーダル表示
    /// </summary>
    /// <param name="mstShop"></param>
    private void ShowPurchaseCheckModal(MstShopData mstShop, string transactionId){
        var currentPaidCoin = Cache.user.param.paidCoinSum;
        // Shows the paid balance before and after; for example, 100 held plus an itemQuantityName
        // of "50" gives 150. itemQuantityName must be a numeric string, or int.Parse throws.
        var resultPaidCoin = currentPaidCoin + int.Parse(mstShop.itemQuantityName);

        DialogManager.Show<PurchaseCheckDialogController>()
		.SetTitle(string.Format(MST_MESSAGE.SHOP.SHOP_PURCHASE_MODAL_TEXT, mstShop.itemQuantityName, mstShop.itemPriceName))
		.SetMessage(string.Format(MST_MESSAGE.SHOP.SHOP_MY_PURCHASE_STONE, currentPaidCoin, resultPaidCoin))
		.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) =>{
			// The purchase log is written only after this button is pressed, inside
			// RequestShopTransactionBeginIndex.
			RequestShopTransactionBeginIndex(mstShop, transactionId);
        });
    }

    /// <summary>
    /// 輝煌石購入
    /// </summary>
    /// <param name="mstShop"></param>
    /// <param name="transactionId"></param>
    private void RequestShopTransactionBeginIndex(MstShopData mstShop, string transactionId){
        shopData = mstShop;
        proceccingTransactionId = transactionId;
        proceccingProduct = new ProductInfo(mstShop.productionId, proceccingTransactionId);
        // The log entry is written before the begin request and the store purchase. If the flow
        // stops part way, QueryInventorySucceededEvent can still recover the transaction ID from
        // it.
        Cache.kvsUser.SetPurchaseLog(proceccingProduct, proceccingTransactionId);

        var data = new Dictionary<object, object> {
            { "transaction_id", transactionId },
        };
        Action<ServerAccess, AppData> apiSuccess = (request, response) => {
            AppMgrs.access.ShowLoader( APP_DEFINE.ACCESS.LOADER_TYPE.Normal );
            // The store purchase starts only after the server accepts begin. The loader shown here
            // is hidden again by the commit or cancel step.
            Cache.purchase.PurchaseItem(proceccingProduct, StartPurchase, SuccessedPurchase, FailedPurchase);
		};
        var access = new ApiAccess ("shop/transaction/begin/index", data, apiSuccess);
        AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void StartPurchase(){
        AppDebug.LogError("StartPurchase");
    }

    /// <summary>
    /// A successful store purchase goes straight to the server commit with the receipt and
    /// signature the store returned.
    /// </summary>
    private void SuccessedPurchase(ProductInfo product){
        AppDebug.Log("SuccessedPurchase");
        RequestShopTransactionCommitAfterPurchase(product);
    }
    private void FailedPurchase(ProductInfo product, string error){
        AppDebug.Log("FailedPurchase" + proceccingProduct + "[error]" + error);
		// The log entry is cleared first so a later inventory check does not treat this
		// transaction as pending; the store error travels in the cancel request's comment.
		Cache.kvsUser.EndPurchaseLog(proceccingProduct);
        //Loaderを消しておく
        AppMgrs.access.HideLoader( APP_DEFINE.ACCESS.LOADER_TYPE.Normal );

        var data = new Dictionary<object, object> {
			{ "receipt", product.receipt },
			{ "transaction_id", product.transactionId },
			{ "comment", error },
		};
        Action<ServerAccess, AppData> apiSuccess = (request, response) =>{
            ShowPurchaseCancelModal();
		};
		// Whether the cancel request succeeds or fails, the user sees the same cancel message; on
		// failure the request is cancelled first.
		Action<ServerAccess, AppData> apiFailed = (request, response) =>{
            request.Cancel(false);
            ShowPurchaseCancelModal();
        };
		var access = new ApiAccess ("shop/transaction/cancel", data, apiSuccess,null,apiFailed).IgnoreRebootResponse().To<ApiAccess>();
        AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// 輝煌石パック購入完了
    /// </summary>
    private void RequestShopTransactionCommitAfterPurchase(ProductInfo product){
        // Mirrors RequestShopTransactionCommit but always uses the commit endpoint and a consume
        // callback that shows the purchase-complete message. shopData is normally already set by
        // RequestShopTransactionBeginIndex, so the lookup only runs when it is null.
        ReSetShopData(product);
        //Loaderを消しておく
        AppMgrs.access.HideLoader( APP_DEFINE.ACCESS.LOADER_TYPE.Normal );

        var data = new Dictionary<object, object> {
			{ "receipt", product.receipt },
			{ "signature", product.signature },
			{ "transaction_id", product.transactionId },
		};
        Action<ServerAccess, AppData> apiSuccess = (request, response) => {
			Cache.purchase.ConsumeItem(product, ConsumePurchaseSucceededEventAfterPurchase, null);
            
            if(shopData != null) {
                AppDebug.Log("MetapsAnalyticsScript.TrackPurchase");
                APP_DEFINE.METAPS.TrackPurchase(product.productId, int.Parse(shopData.itemPriceName));
                AppDebug.Log("MetapsAnalyticsScript.TrackPurchase.End");
            }
		};
		// Commit failures share ShopTransactionCommitFailedEvent with the resend path.
		Action<ServerAccess, AppData> apiFailed = (request, response) =>{
			ShopTransactionCommitFailedEvent(request, response, product);
		};
        var access = new ApiAccess ("shop/transaction/commit", data, apiSuccess,null, apiFailed);
        AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
    /// <summary>
    /// Unlike the resend path, the completion dialog's decide button has no action, so no caller
    /// action runs after a new purchase.
    /// </summary>
    private void ConsumePurchaseSucceededEventAfterPurchase(){
        AppDebug.Log("consumedSuccessed" + proceccingProduct);
        Cache.kvsUser.EndPurchaseLog(proceccingProduct);
        DialogManager.Hide();
        DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
		    .SetMessage(MST_MESSAGE.SHOP.SHOP_PURCHASE_COMMIT)
		    .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE);
    }


    /// <summary>
    /// 輝煌石購入キャンセルモーダル表示
    /// </summary>
    protected void ShowPurchaseCancelModal(){
        // Only InitPurchaseBase resets the flag, so repeated failures within one session show the
        // message once.
        if(!isFailedComplete){
            isFailedComplete = true;
            DialogManager.Hide();
            ShowMessageModal(MST_MESSAGE.SHOP.SHOP_PURCHASE_CANCEL);
        }   
    }

    /// <summary>
    /// トランザクションの完了処理が失敗した時の処理（ネットワーク系？）
    /// </summary>
    private void ShopTransactionCommitFailedEvent(ServerAccess request, AppData response, ProductInfo product){
        AppDebug.Log("ApiFailedPurchaseCommit");
		AppDataDump.DumpData(response);
		// The code and message are read before request.Cancel(false) and captured by the dialog's
		// close action, which branches on the code.
		int errorCode = request.Response.Code;
		string errorMessage = request.Response.Message;
		request.Cancel(false);
		ShowMessageModal(errorMessage, () =>{
            // The purchased item is not consumed on this branch; the caller is only notified
            // through unpurchasableAction.
            if (errorCode == 6022) {
                //上限を超えているので再購入NG
                if(unpurchasableAction != null) {
                    unpurchasableAction();
                }
            }
            else if (errorCode == 6016) {
				//SERVERのエラー
				Cache.purchase.ConsumeItem(proceccingProduct, ConsumePurchaseSucceededEventAfterResendReciept, null);
            }
            else{
                //レシートが不正な場合は、キャンセルを送信して問い合わせてもらう
                var data = new Dictionary<object, object> {
					{ "receipt", product.receipt },
					{ "transaction_id", product.transactionId },
					{ "signature", product.signature },
					{ "comment", "serverError:" + errorCode + ":" + errorMessage },
				};
				Action<ServerAccess, AppData> successed = (_request, _response) =>{
					Cache.purchase.ConsumeItem(proceccingProduct, ShowInquiryModal, null);
                };
				// For any other code, a cancel carrying the server's code and message is sent. The
				// item is consumed and the inquiry prompt shown only after that cancel succeeds.
				var access = new ApiAccess ("shop/transaction/cancel", data, successed);
				AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
            }
        });
    }
    private void ConsumePurchaseSucceededEventAfterResendReciept(){
        AppDebug.Log("RetryConsumeRegistred" + proceccingProduct);
        Cache.kvsUser.EndPurchaseLog(proceccingProduct);
        AppDebug.Log("RetryConsumeRegistred");
        DialogManager.Hide();
    }
    /// <summary>
    /// トランザクションの完了処理が失敗した時の処理（ネットワーク系？）→　外部送信
    /// </summary>
    private void ShowInquiryModal(){
        // Both answers run unpurchasableAction; YES first opens the inquiry URL from the message
        // master.
        Cache.kvsUser.EndPurchaseLog(proceccingProduct);
        AppDebug.Log("OpenInquiry");
        AppMgrs.scene.HideModal();
        DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MST_MESSAGE.SHOP.PURCHASE_INQUIRY_MESSAGE)
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (_) =>{
                Application.OpenURL(MST_MESSAGE.USER_TERM.INQUIRY_ANDROID_URL);
                if(unpurchasableAction != null) {
                    unpurchasableAction();
                }
            })
			.SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, (_modalDispOpt) =>{
                if(unpurchasableAction != null) {
                    unpurchasableAction();
                }
            });
    }
}
