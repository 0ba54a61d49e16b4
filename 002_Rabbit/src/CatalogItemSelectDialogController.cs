/*
 * Confirmation dialog for picking an item from a catalog. The upper area shows a placeholder root
 * when the catalog hides its item (ItemDisplayFlg), a character card for single character drops,
 * or an image with labels for set items and other drops. The lower text depends on whether the
 * user holds the catalog's own item (mstCatalogData.ItemId). If so, it shows the caution with the
 * category name and the count before and after one use; otherwise it shows the plain decide text
 * with empty name and count labels.
 */
using UnityEngine;

/// <summary>
/// アイテム選択ダイアログ
/// </summary>
public class CatalogItemSelectDialogController : BaseDialogController
{
    public Transform trImageRoot;
    public ItemInfoDataView itemDataView;
    public UILabel lblDecideCharaText;
    public UILabel lblItemName;
    public UILabel lblUserHaving;
    public GameObject objHideItemRoot;
    protected MstCatalogData mstCatalogData;
    protected MstCatalogItemData mstCatalogItemData;
    public string formatItemName = "【{0}】";

    public override string Path
    {
        get { return "Prefabs/Dialog/Catalog/CatalogItemSelectDialog"; }
    }

    public override DialogController SetData(params object[] args)
    {
        // Argument 0 is the catalog and argument 1 the chosen catalog entry.
        mstCatalogData = this.GetArgs<MstCatalogData>(0, args);
        mstCatalogItemData=this.GetArgs<MstCatalogItemData>(1, args);
        return this;
    }

    protected override void ViewActionPrep()
    {
        // A hidden item turns off both image areas and shows only objHideItemRoot. The label block
        // below is skipped for the same flag.
        if (mstCatalogData.ItemDisplayFlg)
        {
            UtilComponent.SetActive(trImageRoot,                            false);
            UtilComponent.SetActive(itemDataView.ImageView,                 false);
            UtilComponent.SetActive(objHideItemRoot,                        true);
        }
        else
        {
            APP_DEFINE.DROP_TYPE type = mstCatalogItemData.GetItemData().dropType;

            // キャラカード画像
            if (!mstCatalogItemData.IsSetItem && (type == APP_DEFINE.DROP_TYPE.CHARA || type == APP_DEFINE.DROP_TYPE.SECRET_CHARA || type == APP_DEFINE.DROP_TYPE.BROOCH_CHARA))
            {
                var charaCardDataView = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, trImageRoot);
                charaCardDataView.InitMaster(new ViewCharaData(Cache.mst.chara[mstCatalogItemData.GetItemData().itemId], (type == APP_DEFINE.DROP_TYPE.SECRET_CHARA)));
                charaCardDataView.ViewWillApper();
            }
        }

        // A null itemDataView skips all item labels and image toggling.
        if (itemDataView != null && !mstCatalogData.ItemDisplayFlg)
        {
            if (mstCatalogItemData.IsSetItem)
            {
                UtilComponent.SetLabel(itemDataView.ItemName, mstCatalogItemData.GetItemName());
                UtilComponent.SetActive(trImageRoot, false);
                UtilComponent.SetActive(itemDataView.ImageView, true);
                itemDataView.SetItemImage(mstCatalogItemData.ImageName, mstCatalogItemData.ModalImageWidth, mstCatalogItemData.ModalImageHeight);
            }
            else
            {
                ItemApiData info = mstCatalogItemData.GetItemData();      
                itemDataView.SetItemLabel(info);
                UtilComponent.SetLabel(itemDataView.ItemName, mstCatalogItemData.GetItemName());
                // For non-set items exactly one of trImageRoot and ImageView is active: the card
                // root for the three character drop types, the image view for every other type.
                UtilComponent.SetActive(trImageRoot,                       info.dropType == APP_DEFINE.DROP_TYPE.CHARA || info.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA || info.dropType == APP_DEFINE.DROP_TYPE.BROOCH_CHARA);
                UtilComponent.SetActive(itemDataView.ImageView,            info.dropType != APP_DEFINE.DROP_TYPE.CHARA && info.dropType != APP_DEFINE.DROP_TYPE.SECRET_CHARA && info.dropType != APP_DEFINE.DROP_TYPE.BROOCH_CHARA);
            }

        }
        // The held item is the catalog's own ItemId, not the chosen entry's item.
        var item = Cache.mst.item[mstCatalogData.ItemId];
        if (Cache.user.useItemHaving != null && Cache.user.useItemHaving.ContainsKey(item.itemId))
        {
            var itemCount = Cache.user.useItemHaving[item.itemId].itemCount;
            string format;
            if (mstCatalogItemData.IsSetItem)
            {
                format = MST_MESSAGE.CHARA_SELECT.SET_ITEM_CATEGORY_NAME;
            } else
            {
                ItemApiData info = mstCatalogItemData.GetItemData();
                // A drop type missing from CATEGROY_NAME falls back to the ITEM category label.
                format = (!MST_MESSAGE.ITEM.CATEGROY_NAME.ContainsKey(info.dropType)) ? MST_MESSAGE.ITEM.CATEGROY_NAME[APP_DEFINE.DROP_TYPE.ITEM] : MST_MESSAGE.ITEM.CATEGROY_NAME[info.dropType];
            }
            // The same category text is passed for both placeholders of the caution message.
            UtilComponent.SetLabel(lblDecideCharaText, string.Format(MST_MESSAGE.CHARA_SELECT.DECIDE_CHARA_CAUTION, format, format));
            UtilComponent.SetLabel(lblItemName,        string.Format(item.name));
            // The second number is the count after one use: holding 3 shows 3 and 2.
            UtilComponent.SetLabel(lblUserHaving,      string.Format(MST_MESSAGE.ITEM.REMAIN_ITEM_COUNT, itemCount, itemCount - 1));
        }
        else
        {
            // With no holding entry, only the chosen entry's name is shown, and the name and count
            // labels are cleared.
            UtilComponent.SetLabel(lblDecideCharaText, string.Format(MST_MESSAGE.CHARA_SELECT.DECIDE_CHARA_TEXT, (mstCatalogItemData.GetItemName())));
            UtilComponent.SetLabel(lblItemName,        string.Empty);
            UtilComponent.SetLabel(lblUserHaving,      string.Empty);
        }

        ViewPreped();
    }

    /// <summary>
    /// The back button always acts as cancel, whatever buttons are shown.
    /// </summary>
    public override void OnAndroidBackButton()
    {
        OnCancelButton();
    }
}
