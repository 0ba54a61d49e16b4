/*
 * Shows the coin use history one page at a time, adding rows to the grid. ViewActionPrep sets the
 * column labels and requests a page at the current offset. Offset and currentReadCount both start
 * at zero. The success callback builds rows from use_history and then marks the view prepared. A
 * full page adds a copy of the hidden next button. OnNext destroys that copy, moves offset forward
 * one page and requests more. The rows use the use-log prefab and pass true to SetLogFlg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopUseLogPanelController : PanelController {

    public UIGrid List;

    public UILabel lblUseDay;
    public UILabel lblUseKind;
    public UILabel lblUseCountFree;
    public UILabel lblUseCountPaid;

    [SerializeField]
    private GameObject nextButton;
    [SerializeField]
    private UIScrollView scrollView;

    /// <summary>
    /// Running total of rows loaded across all pages. It sets each row's name index and decides
    /// whether an empty page means the history has ended.
    /// </summary>
    private int currentReadCount;
    private int offset;
    private GameObject spawnedNextButton;

    /// <summary>表示の準備</summary>
    protected override void ViewActionPrep() {
        UtilComponent.SetLabel(lblUseDay, MST_MESSAGE.SHOP.USE_DAY);
        UtilComponent.SetLabel(lblUseKind, MST_MESSAGE.SHOP.USE_KIND);
        UtilComponent.SetLabel(lblUseCountFree, MST_MESSAGE.SHOP.USE_COUNT_FREE);
        UtilComponent.SetLabel(lblUseCountPaid, MST_MESSAGE.SHOP.USE_COUNT_PAID);
        ApiGetShopLogData();
    }

    protected override void ViewActionWillApper() {
        ViewDidApper();
    }

    // ログ一覧

    private void InstantiateList(AppData logList) {

        // An empty or null page after at least one full page shows the no-more-history notice and
        // resets the scroll view. On the first load an empty result only falls through.
        if (logList.IsNull || logList.Count <= 0) {
            if ( currentReadCount >= MST_CONFING.PAID_COIN_HISTORY_COUNT ) {
                DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, null).SetMessage(MST_MESSAGE.SHOP.NO_MORE_HISTORY);
                scrollView.ResetPivotPosition();
                return;
            }
        }

        // An empty but non-null list goes on, adds no rows and no button, and still repositions
        // the grid.
        if (logList.IsNull) {
            return;
        }

        int AddCount = currentReadCount;
        int getCount = logList.Count.Value;
        currentReadCount += getCount;

        foreach (AppData list in logList) {

            // Rows are named from their running index times 0.0001, for example index 12 gives
            // "0.0012", so names increase in load order.
            ShopLogDataView logData = PrefabBehaviour.Load<ShopLogDataView>(PREFAB_PATH.PARTS.SHOP.SHOP_USE_LOG_DATA_VIEW, List.gameObject.transform, String.Format("{0}", AddCount * 0.0001));
            logData.SetLogFlg(true);
            logData.SetLogLabel(list);
            logData.ViewWillApper();

            AddCount++;
        }

        // A page of exactly the page size still gets a next button. If the following request
        // returns nothing, the notice above is shown instead.
        if( getCount >= MST_CONFING.PAID_COIN_HISTORY_COUNT ) {
            spawnedNextButton = GameObject.Instantiate(nextButton, List.transform, false);
            spawnedNextButton.SetActive(true);
        }
        List.Reposition();
    }

    // コイン参照情報を取得

    private void ApiGetShopLogData() {


        Dictionary<object, object> ParamData = new Dictionary<object, object>();
        ParamData.Add("offset", offset);
        ParamData.Add("limit", MST_CONFING.PAID_COIN_HISTORY_COUNT);

        ApiAccess Access = new ApiAccess("shop/history/use", ParamData, ApiSuccessGetShopLogData, ApiErrorViewApper);
        AppMgrs.access.AccessSet(Access);

    }

    private void ApiSuccessGetShopLogData(Access access, AppData resultData) {

        AppData logData = resultData["action"]["use_history"];
        InstantiateList(logData);

        ViewPreped();
    }

    public void OnNext() {
        if( spawnedNextButton != null ) {
            GameObject.Destroy(spawnedNextButton);
            spawnedNextButton = null;
        }
        // Offset moves forward by a full page whatever the last page held.
        offset += MST_CONFING.PAID_COIN_HISTORY_COUNT;
        ApiGetShopLogData();
    }

}
