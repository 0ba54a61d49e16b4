/*
 * A second entry point built on PurchaseManagerBase, shaped like PurchaseManager but without the
 * birthday step. It shows an optional low-balance prompt, applies the store-open gate, then starts
 * base initialisation. The caller's callback is kept in a field so PurchaseApiSuccesShopList can
 * hand it to PurchaseModal, which subclasses override to show the shop.
 */
using UnityEngine;
using System;

public class UnityIAPManager : PurchaseManagerBase {
    private Action<bool> callback = null;//購入完了後の処理
    
    public void PurchaseCheakModal(Action<bool> endPurchase = null){
        DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MST_MESSAGE.SHOP.SHOP_NOT_ENOUGH_STONE)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) =>{
                PurchaseStart(endPurchase);
            });
    }


    public void PurchaseStart(Action<bool> endPurchase = null){
        int flg = MST_CONFING.STORE_ANDROID_OPEN_FLG;
        // The closed-shop notice sets no button type, and the callback is not stored when the shop
        // is closed.
        if(flg != 1){
            DialogManager.Show<MessageDialogController>()
                .SetMessage(MST_MESSAGE.SHOP.SHOP_NOT_OPEN_MESSAGE);
            return;
        }
        callback = endPurchase;
        InitPurchaseBase(PurchaseApiGetShopList);
    }

    private void PurchaseApiGetShopList(){
    }
    private void PurchaseApiSuccesShopList(Access acces, AppData result){
        //購入制限
        if((int)result["action"]["payment_warning_flg"] == 1){
            // When payment_warning_flg is 1, confirming passes result and callback to
            // PurchaseModal; cancel only closes the warning.
            DialogManager.Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetMessage(MST_MESSAGE.SHOP.SHOP_OVER_PURCHASE, 22)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) => {
                    PurchaseModal(result, callback);
                })
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL);
            return;
        }

        PurchaseModal(result, callback);
    }
    

    //購入表示用モーダルを継承して表示
    public virtual void PurchaseModal(AppData result, Action<bool> purchaseEnd){
    }
    
    //errorになるProductを取り除く
    private AppData GetAvailableShopList(AppData shopList){
        return shopList;
    }
}
