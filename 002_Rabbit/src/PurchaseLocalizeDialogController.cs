/*
 * Builds the shop purchase dialog from an AppData list of shop entries. SetData stores the list.
 * ViewActionPrep sets the fixed labels, the campaign end date and the campaign detail button, then
 * calls InstantiateList. InstantiateList creates one page grid per six items and registers each
 * page with scrollListComponent. It then loads a campaign view or a plain view for every entry
 * into its page, repositions the grids and calls ViewPreped. The campaign detail object is
 * switched on when any entry has bonus items while the campaign term is active.
 */
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class PurchaseLocalizeDialogController : BaseDialogController
{
    //スクロールリスト
    [SerializeField]
    private SpeedGrid grid;

    #region 
    [SerializeField]
    private UILabel lblSettlement;
    #endregion

    [SerializeField]
    private GameObject prefabPageGrid;
    [SerializeField]
    private ScrollListComponent scrollListComponent;
    private const int MAX_PAGE_ITEM = 6;

    [SerializeField]
    private UILabel lblCancel;


    [SerializeField]
    private UILabel lblPayingAttention;

    //キャンペーン期間外の場合はキャンペーン詳細ボタンを非表示にする
    [SerializeField, TooltipAttribute("非表示対象のオブジェクト")]
    private GameObject objCampaignDetail;
    [SerializeField]
    private UILabel lblCampaignTerm;

    [SerializeField]
    private ButtonComponent campaignDetailButton;

    private List<UIGrid> pageGridList;

    public override string Path { get { return "Prefabs/Dialog/Shop/PurchaseLocalizeDialog"; } }

    public override DialogController SetData(params object[] args)
    {
        this.shopList = GetArgs<AppData>(0, args);
        return this;
    }

    AppData shopList;

    protected override void ViewActionPrep()
    {
        //ダイアログの共通レイアウト
        UtilComponent.SetLabel(lblTitle, MST_MESSAGE.SHOP.SHOP_PURCHASE_TITLE);
        UtilComponent.SetLabel(lblSettlement, MST_MESSAGE.USER_TERM.SETTLEMENT);
        UtilComponent.SetLabel(lblCancel, MST_MESSAGE.BUTTON.NO);
        UtilComponent.SetLabel(lblPayingAttention, MST_MESSAGE.USER_TERM.PAYING_ATTENTION);
        //キャンペーン期間を表示
        lblCampaignTerm.SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_CAMPAIGN_END_DATE_FORMAT,MST_CONFING.GetCampaignCloseDate().ToString("yyyy/M/d H:mm")));
        //キャンペーン詳細のボタン生成
        campaignDetailButton.BtnInit(new BtnOption(name: MST_MESSAGE.SHOP.SHOP_CAMPAIGN_DETAIL, seId: APP_DEFINE.SE_ID.DONE, action: new System.Action(() =>
        {
            DialogManager.Show<ShopCampaignInfoDialogController>(false).
                SetTitle(MST_MESSAGE.SHOP.SHOP_CAMPAIGN_TITLE).
                SetMessage(MST_MESSAGE.SHOP.SHOP_CAMPAIGN_DETAIL_TEXT).
                SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, seId: APP_DEFINE.SE_ID.CANCEL);
        })), ButtonComponent.Trigger.OnClick);

        //ここで一定数分のオブジェクトをくっつけていく
        InstantiateList(this.shopList);
    }

    //ScrollListにアイテムを追加し、ViewPreped()を実施する
    private void InstantiateList(AppData shopList)
    {

        pageGridList = new List<UIGrid>();
        UtilComponent.DestroyChildren(grid.gameObject);
        //1ページに6アイテム表示する
        var count = shopList.Count.Value;
        //データ数が6の倍数でなかった場合は+1する
        var maxPage = Mathf.CeilToInt((float)count / MAX_PAGE_ITEM);
        for (var index = 0; index < maxPage; index++)
        {
            var pageGridObj = Object.Instantiate(prefabPageGrid);
            pageGridList.Add(pageGridObj.GetComponent<UIGrid>());
            pageGridObj.transform.SetParent(grid.transform, false);
            // Every page is added before AddEnd, so the scroll list knows its full page count
            // before any item views exist.
            scrollListComponent.AddObject(pageGridObj);

        }

        scrollListComponent.AddEnd();

        var createIndex = 0;
        foreach (AppData shopData in shopList)
        {

            var mstData = Cache.mst.shop[(int)shopData["shop_id"]];
            // Writes the lock state onto the cached master entry itself, so other readers of
            // Cache.mst.shop see this value too.
            mstData.isLock = (int)shopData["lock_flg"] == 1;
            if (mstData.BonusItemData.Count >= 1 && MST_CONFING.IsCampaignTerm())
            {
                objCampaignDetail.SafeActive(true);
            }
            //獲得上限限度額と獲得数の差分を獲得回数とする(現在の獲得数が-1(初期設定サーバー値)の場合は 0 とする)
            var canReceiveBonusCount = mstData.maxBonusCount - Mathf.Max((int)shopData["received_bonus_count"], 0);
            //獲得回数が残っていなくて上限が-1ではない場合はキャンペーンなし
            var isCampaignItem = canReceiveBonusCount >= 1 || mstData.maxBonusCount <= -1 ? mstData.BonusItemData.Count >= 1 && MST_CONFING.IsCampaignTerm() : false;
            ShopDataView view;
            if (isCampaignItem)
            {
                // The entry's priority string is passed to Load along with the parent page. Which
                // page is chosen by createIndex, so entries fill pages in list order.
                var campaignDataView = PrefabBehaviour.Load<ShopCampaignDataView>(PREFAB_PATH.PARTS.SHOP.SHOP_CAMPAIGN_DATA_VIEW, GetPageGridParent(createIndex).transform, mstData.priority.ToString());
                campaignDataView.Init(mstData, canReceiveBonusCount);
                view = campaignDataView.GetComponent<ShopDataView>();
            }
            else
            {
                view = PrefabBehaviour.Load<ShopDataView>(PREFAB_PATH.PARTS.SHOP.SHOP_DATA_VIEW, GetPageGridParent(createIndex).transform, mstData.priority.ToString());
                view.SetItemLabel(mstData);
            }

            // isCampaignItem is declared inside the loop, so each button's closure keeps its own
            // entry's value. A campaign purchase sends bonusFlg 1.
            view.InitBtn(view.btn, (BaseDataView dataView) =>
             {
                 //キャンペーンアイテム購入時は1を指定する
                 var bonusFlg = isCampaignItem ? 1 : 0;
                 OnPurchase(dataView, bonusFlg);
             });
            view.ViewWillApper();
            createIndex++;
        }

        // Each page is laid out first and the outer grid afterwards, so page sizes are final when
        // the pages themselves are positioned.
        for (var i = 0; i < pageGridList.Count; i++)
        {
            pageGridList[i].Reposition();
        }

        grid.RepositionNow();

        scrollListComponent.SetViewPrep(true);
        ViewPreped();

    }

    //生成先のページ識別
    private UIGrid GetPageGridParent(int createIndex)
    {
        // Integer division already floors. Example: createIndex 7 gives 7/6 = 1, which is the
        // second page.
        var pageIndex = Mathf.FloorToInt(createIndex / MAX_PAGE_ITEM);
        return pageGridList[pageIndex];
    }

    private void OnPurchase(BaseDataView data, int bonusFlg)
    {

    }

    /// <summary>
    /// Removes the item views before hiding, so the next InstantiateList starts from an empty grid.
    /// </summary>
    public void ShopListDestroy()
    {
        UtilComponent.DestroyChildren(grid.gameObject);
        Hide();
    }

}
