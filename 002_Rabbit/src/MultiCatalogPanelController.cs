/*
 * Runs the multi-catalog panel. ViewActionPrep reads the catalog item from the display option,
 * queues the small icon and medium card images for every chara in it, and reports ready.
 * ViewActionInstantiate then initialises the top view with the item id and ShowDetail. A tapped
 * chara opens a detail view under this panel, and back or close destroys that view. Confirming a
 * chara sends the use request, and the items received are listed in a dialog whose cancel leaves
 * the panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マルチカタログ Controller
/// </summary>
public class MultiCatalogPanelController : PanelController
{
    [SerializeField]
    private MultiCatalogTopView topView;

    private MultiCatalogDetailView detailView;

    private MstMultiCatalogItemData catalogData;
    private MstMultiCatalogCharaData selectCatalogCharaData;

    /// <summary>
    /// ビュー戻る
    /// </summary>
	public override void OnBack()
    {
        // Back closes an open detail view first. The panel itself is left only when detailView is
        // null.
        if (this.detailView == null)
        {
		    base.OnBack();
        }
        else
        {
            this.HideDetail();
        }
	}

    /// <summary>
    /// 表示準備
    /// </summary>
    protected override void ViewActionPrep()
    {
        // The display option is expected to be a MultiCatalogPanelDisplayOption, and its ItemId
        // must exist in the multi-catalog master.
        MultiCatalogPanelDisplayOption option = panelDispOpt as MultiCatalogPanelDisplayOption;
        this.catalogData = Cache.mst.MstMultiCatalogItem[option.ItemId];
        foreach(var catalogChara in Cache.mst.GetMultiCatalogCharaList(this.catalogData.ItemId))
        {
            // IsSecret is passed to ConvertCharaImageType so the image type matches the variant
            // the entry will display.
            PreDownloader.AddImage(APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, catalogChara.IsSecret), catalogChara.CharaId);
            PreDownloader.AddImage(APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, catalogChara.IsSecret), catalogChara.CharaId);
        }
        this.ViewPreped();
    }

    /// <summary>
    /// Prefabインスタンス化
    /// </summary>
    protected override void ViewActionInstantiate()
    {
        this.topView.Init(this.catalogData.ItemId, this.ShowDetail);
        this.ViewInstantiated();
    }

    /// <summary>
    /// 詳細表示
    /// </summary>
    private void ShowDetail(MstMultiCatalogCharaData _catalogCharaData)
    {
        // Each tap loads a new detail view parented to this panel. It is wired back to HideDetail
        // for closing and to SelectChara for confirming.
        this.detailView = PrefabBehaviour.Load<MultiCatalogDetailView>(PREFAB_PATH.PARTS.ITEM.MULTI_CATALOG_DETAI_VIEW, this.transform);
        this.detailView.SetData(_catalogCharaData, this.HideDetail, this.SelectChara);
        this.detailView.ViewWillApper();
    }

    /// <summary>
    /// 詳細非表示
    /// </summary>
    private void HideDetail()
    {
        UtilComponent.DestroyObj(this.detailView);
    }

    /// <summary>
    /// マルチカタログキャラ選択
    /// </summary>
    private void SelectChara(MstMultiCatalogCharaData _catalogCharaData)
    {
        this.selectCatalogCharaData = _catalogCharaData;
        Dictionary<object, object> sendData = new Dictionary<object, object>()
        {
            { "multi_catalog_chara_id", _catalogCharaData.Id },
        };
        // No error callback is passed here, unlike the list requests in the detail view.
        ApiAccess access = new ApiAccess("user/item/multicatalog/use", sendData, this.SuccessSendCatalogItem);
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// マルチカタログアイテム送信成功時
    /// </summary>
    private void SuccessSendCatalogItem(ServerAccess access, AppData appData)
    {
        // Each element under action.item_data becomes one ItemApiData in the list shown in the
        // dialog.
        AppData itemData = appData["action"]["item_data"];
        List<ItemApiData> getItemList = new List<ItemApiData>();
        foreach (AppData item in itemData)
        {
            getItemList.Add(new ItemApiData(item));
        }
        var itemListDialog = DialogManager.Show<CatalogItemListDialog>(false).SetData(getItemList, true);
        itemListDialog.SetTitle(MST_MESSAGE.MULTI_CATALOG.GET_LIST).SetCancelAction((args) =>
        {
            // base.OnBack bypasses this class's override, so closing the result dialog leaves the
            // panel without first closing the detail view.
            base.OnBack();
        });
    }
}
