/*
 * Shows the paid coin purchase history one page at a time, adding rows to the grid. ViewActionPrep
 * sets the header labels, resets offset to 0 and requests the first page. The success callback
 * builds the rows and then marks the view prepared. When a page comes back full, a copy of the
 * hidden next button is added under the grid. OnNext destroys that copy, moves offset forward one
 * page and requests again, so earlier rows stay on screen. currentReadCount counts every row
 * loaded so far and is used both to name rows and to decide on the end-of-history notice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopLogPanelController : PanelController {

    public UIGrid List;
    public UILabel lblPaidDay;
    public UILabel lblAmount;
    public UILabel lblGetCount;
    [SerializeField]
    private GameObject nextButton;
    [SerializeField]
    private UIScrollView scrollView;

    /// <summary>
    /// Running total of rows loaded across all pages. It starts each new page's row index and
    /// decides whether an empty page means the end of the history.
    /// </summary>
    private int currentReadCount;
    private int offset;
    private GameObject clonedNextButton;

    /// <summary>表示の準備</summary>
    protected override void ViewActionPrep() {
        UtilComponent.SetLabel(lblPaidDay, MST_MESSAGE.SHOP.PAID_DAY);
        UtilComponent.SetLabel(lblAmount, MST_MESSAGE.SHOP.AMOUNT);
        UtilComponent.SetLabel(lblGetCount, MST_MESSAGE.SHOP.GET_COUNT);
        offset = 0;
        ApiGetShopLogData();
    }

    public void OnViewPaidCount() {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        DialogManager.Show<PaidCoinViewDialogController>();
    }

    // ログ一覧
    private void InstantiateList(AppData logList) {

        // An empty or null page that follows at least one full page means the history has run out,
        // so a one-button notice is shown and the scroll view is reset. On the first load an empty
        // result falls through without the notice.
        if (logList.IsNull || logList.Count <= 0) {
            if ( currentReadCount >= MST_CONFING.PAID_COIN_HISTORY_COUNT ) {
                DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, null).SetMessage(MST_MESSAGE.SHOP.NO_MORE_HISTORY);
                scrollView.ResetPivotPosition();
                return;
            }
        }

        // An empty but non-null list goes on, adds no rows and no next button, and only
        // repositions the grid.
        if (logList.IsNull) {
            return;
        }

        int AddCount = currentReadCount;
        int getCount = logList.Count.Value;
        currentReadCount += getCount;

        foreach (AppData list in logList) {

            // Each row is named from its running index times 0.0001, so index 3 gives "0.0003",
            // and names grow in load order across pages.
            ShopLogDataView logData = PrefabBehaviour.Load<ShopLogDataView>(PREFAB_PATH.PARTS.SHOP.SHOP_LOG_DATA_VIEW, List.gameObject.transform, String.Format("{0}", AddCount * 0.0001));
            logData.SetLogFlg(false);
            logData.SetLogLabel(list);
            logData.ViewWillApper();

            AddCount++;
        }
        // A page holding exactly the page size may still be the last one. If so, the next request
        // returns empty and the notice above appears.
        if(getCount >= MST_CONFING.PAID_COIN_HISTORY_COUNT) {
            var btn = GameObject.Instantiate(nextButton, List.transform, false);
            btn.SetActive(true);
            clonedNextButton = btn;
        }
        List.Reposition();
    }

    // コイン参照情報を取得

    private void ApiGetShopLogData() {


        Dictionary<object, object> ParamData = new Dictionary<object, object>();
        ParamData.Add("offset", offset);
        ParamData.Add("limit", MST_CONFING.PAID_COIN_HISTORY_COUNT);

        ApiAccess Access = new ApiAccess("shop/history/get", ParamData, ApiSuccessGetShopLogData, ApiErrorViewApper);
        AppMgrs.access.AccessSet(Access);

    }

    private void ApiSuccessGetShopLogData(Access access, AppData resultData) {

        AppData logData = resultData["action"]["get_history"];
        InstantiateList(logData);

        ViewPreped();
    }

    public void OnNext() {
        if (clonedNextButton != null) {
            GameObject.Destroy(clonedNextButton);
            clonedNextButton = null;
        }
        // Offset always moves forward one full page size, however many rows the last page held.
        offset += MST_CONFING.PAID_COIN_HISTORY_COUNT;
        ApiGetShopLogData();
    }

}
