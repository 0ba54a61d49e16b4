/*
 * Drives the shop's top menu. Prep sets the labels and the banner and creates the expansion
 * manager. On appear, ShowFirstModal runs whatever expansion the opening display option asked for
 * and then sets that request to NONE. The buttons play a sound and then open dialogs or move to
 * the log panels. The life, use-log and reward buttons first return while IsProcess reports a
 * running process. Every expansion choice goes through OnSelectExtension. It handles ornament
 * slots with its own API call and passes every other type to ShopExpandManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopTopPanelController : PanelController {

    public GameImageView bannerImage;

    public UILabel lblPurchase;

    public UILabel lblViewDetail;

    public UILabel lblCureLife;

    public UILabel lblExtension;

    public UILabel lblEventReward;

    public UILabel lblGetLog;

    public UILabel lblUseLog;

    public UILabel lblAsct;

    public GameObject objAsct;

    private ShopExpandManager shopExpandMgr;

    protected override void ViewActionPrep() {

        UtilComponent.SetLabel(lblPurchase, MST_MESSAGE.SHOP.PAID_COIN_PURCHASE);

        UtilComponent.SetLabel(lblViewDetail, MST_MESSAGE.SHOP.VIEW_DETAIL);

        UtilComponent.SetLabel(lblCureLife, MST_MESSAGE.SHOP.CURE_LIFE);

        UtilComponent.SetLabel(lblExtension, MST_MESSAGE.SHOP.EXTENSION);

        UtilComponent.SetLabel(lblEventReward, MST_MESSAGE.SHOP.EVENT_REWARD);

        UtilComponent.SetLabel(lblGetLog, MST_MESSAGE.SHOP.SHOP_GET_LOG);

        UtilComponent.SetLabel(lblUseLog, MST_MESSAGE.SHOP.SHOP_USE_LOG);

        UtilComponent.SetLabel(lblAsct, MST_MESSAGE.USER_TERM.ASCT);

        // OnSelectExtension uses this manager, so expansion requests need prep to have run first.
        // ShowFirstModal runs on appear.
        shopExpandMgr = new ShopExpandManager();
        bannerImage.LoadImageName(MST_CONFING.SHOP_BANNER_FILE_PATH);
        ViewPreped();
    }

    protected override void ViewActionWillApper() {
        ShowFirstModal();
        ViewDidApper();
    }

    private void ShowFirstModal() {

        // The cast requires that this panel was opened with a ShopTopPanelDisplayOption. Setting
        // the type to NONE afterwards keeps the same option object from starting the expansion
        // again the next time the panel appears.
        ShopTopPanelDisplayOption Option = (ShopTopPanelDisplayOption)panelDispOpt;
        // A NONE request also reaches OnSelectExtension and goes to its default branch.
        OnSelectExtension(Option.transitionType);
        Option.transitionType = APP_DEFINE.SHOP.TRANSITION_TYPE.NONE;
    }

    public void OnShopPurchase() {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // Purchasing reuses the header's purchase button click rather than starting a purchase
        // flow from this panel.
        AppMgrs.scene.headerCtrl.userParamData.purchaseButton.OnClick();
    }

    public void OnShopLog() {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        var displayOption = new ShopGetLogPanelDisplayOption();
        AppMgrs.scene.Next(displayOption);
    }

    public void OnASCT() {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        DialogManager.Show<ScrollTextDialogController>()
                .SetData(ScrollTextDialogController.DisplayType.Type1)
                .SetMessage(MST_MESSAGE.USER_TERM.ASCT_ANDROID)
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE, null);
    }

    public void OnShopUseLog() {

        if ( IsProcess() ) {
            return;
        }

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        var displayOption = new ShopUseLogPanelDisplayOption();
        AppMgrs.scene.Next(displayOption);
	}

    public void OnShopLife() {

        if ( IsProcess() ) {
            return;
        }

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        if ( Cache.user.param.isMaxHp ) {
            MessageModal(MST_MESSAGE.SHOP.SHOP_MAX_LIFE);
            return;
        }

        // The process count is raised only when none is active. Each callback lowers it only while
        // one is active, so it is released once whether the cure item list call succeeds or fails.
        if ( !isProcess ) {
            ProcessIncrement();
        }

        ApiAccess Access = new ApiAccess("user/item/list/cure", null, (ServerAccess accessData, AppData resultData) => {
            if ( isProcess ) {
                ProcessDecrement();
            }
            DialogManager.Show<CureItemShowDialogController>();
        },
        (Access accessError) => {
            if ( isProcess ) {
                ProcessDecrement();
            }
        });
        AppMgrs.access.AccessSet(Access);
    }

    /// <summary>拡張ボタン押下</summary>
    public void OnTapShopExtension() {

        if ( IsProcess(true, false) ) {
            return;
        }

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        DialogManager.Show<ExtensionSelectDialogController>()
                    .SetDecideAction((object[] args) => {
                        // The dialog passes the chosen transition type as its first argument.
                        OnSelectExtension((APP_DEFINE.SHOP.TRANSITION_TYPE)args[0]);
                    });
    }

    /// <summary>通常時</summary>
    private void OnSelectExtension(APP_DEFINE.SHOP.TRANSITION_TYPE type) {

        switch (type) {
            case APP_DEFINE.SHOP.TRANSITION_TYPE.ORNAMENT:{
                // The ornament count call reads ornament_max and passes it to the ornament
                // extension modal. Its error callback only lowers the process count if one is
                // active.
                ApiAccess Access = new ApiAccess("user/hall/ornament/get_count", new Dictionary<object, object>(), (accessData, resultData)=>{
                    var manager = new ExpendOrnamentManager();
                    manager.OrnamentExtensionModal(resultData["action"]["ornament_max"]);
                }, (Access accessError) => {
                    if ( isProcess ) {
                        ProcessDecrement();
                    }
                });
                AppMgrs.access.AccessSet(Access);
                return;
            }
            default: {
                // Every type other than ORNAMENT, including NONE from ShowFirstModal, is passed on
                // to the expansion manager.
                shopExpandMgr.Expand(type);
                return;
            }
        }
    }

    /// <summary>特典受取</summary>
    public void OnGetReward() {
        if ( IsProcess() ) {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        RewardTypeSelectModal();
    }

    /// <summary>有償アイテム仮データ処理</summary>
    public void OnViewPaidCount() {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        DialogManager.Show<PaidCoinViewDialogController>();
    }

    private void RewardTypeSelectModal() {
        DialogManager.Show<PastEventTypeSelectDialogController>();
    }
}
