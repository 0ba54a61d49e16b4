/*
 * Runs the panel where the player picks one entry from a catalog item's contents and redeems it.
 * Prep queues image downloads for character entries, instantiation builds one CatalogItemDataView
 * per entry keyed by its position, and reappearing restores the earlier selection. Selecting an
 * entry stores selectItemIndex, highlights only that view, moves the name label under it and
 * activates the button set; OnButtonCancel highlights every entry again and deactivates the
 * buttons. Deciding opens a confirmation dialog and then posts the chosen position to the server,
 * while the isProcess counter taken in OnButtonDecide blocks repeat decisions until the dialog is
 * cancelled or the request fails or is refused.
 */
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

public class UseItemCatalogController: PanelController
{
    /// <summary>
    /// Parent transform under which every catalog entry view is instantiated.
    /// </summary>
    public Transform itemParent = null;

    public Animator buttonsRootAnimator = null;

    /// <summary>
    /// Driven opposite to buttonsRootAnimator by SetButtonState, so exactly one of the two roots
    /// shows as active.
    /// </summary>
    public Animator reserveButtonRootAnimator;

    /// <summary>
    /// Enabled or disabled together by SetButtonState; foreach over it there requires the array to
    /// be assigned.
    /// </summary>
    public Collider[] buttonColiders = null;

    public UILabel lblCatalogName;

    public UILabel lblCharaName;
    /// <summary>
    /// Shows the selection button text formatted with the chosen name.
    /// </summary>
    public UILabel lblSelectedMemberName;

    public OtoAlphaTo fadeAlpha;

    public UILabel lblMessage;

    public UILabel lblShowDetail;

    public UILabel lblNotice1;
    public UILabel lblNotice2;
    public UILabel lblHold;

    public GameObject objProfileButton;
    public UIGrid gridSelectButtons;

    public GameImageView nanacolleImageView;

    /// <summary>
    /// Keys are zero-based positions in the catalog's ItemData, rebuilt in ViewActionInstantiate;
    /// every selection handler indexes it with selectItemIndex.
    /// </summary>
    private Dictionary<int, CatalogItemDataView> dictCatalogItems;
    /// <summary>
    /// Stays -1 until an entry is chosen; OnButtonCancel does not clear it, so ViewActionWillApper
    /// can reselect the same entry when the panel returns.
    /// </summary>
    private int selectItemIndex    = -1;
    private Vector3 targetWorldPosition;
    /// <summary>
    /// Casts panelDispOpt, so the panel must be opened with a UseItemCatalogDisplayOption.
    /// </summary>
    private UseItemCatalogDisplayOption catalogDispOpt { get { return (UseItemCatalogDisplayOption)panelDispOpt; } }
    /// <summary>
    /// Catalog item id used as the key into Cache.mst.catalogData and sent to the server as
    /// item_id.
    /// </summary>
    private int selectItemId { get { return this.catalogDispOpt.selectItemID; } }

    //--------------------------------
    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(this.lblMessage, MST_MESSAGE.TUTORIAL.CHARA_SELECT_MESSAGE);
        UtilComponent.SetLabel(this.lblShowDetail, MST_MESSAGE.CHARA_SELECT.SELECT_CHARA_PROFILE);

        UtilComponent.SetLabel(this.lblNotice1, MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_NOTICE1);
        UtilComponent.SetLabel(this.lblNotice2, MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_NOTICE2);
        UtilComponent.SetLabel(this.lblHold, MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_HOLD);

        var mstCatalogData = Cache.mst.catalogData[this.selectItemId];
        foreach (var item in mstCatalogData.ItemData)
        {
            // Set items are skipped, so only single entries of the three character drop types get
            // their images queued.
            if (!item.IsSetItem)
            {
                var itemData = item.GetItemData();
                switch (itemData.dropType)
                {
                    case APP_DEFINE.DROP_TYPE.CHARA:
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, itemData.itemId);
                        break;
                    case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_MUSIC, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_L, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_M, itemData.itemId);
                        break;
                    // Brooch characters use the same ordinary character image types as CHARA.
                    case APP_DEFINE.DROP_TYPE.BROOCH_CHARA:
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L, itemData.itemId);
                        PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, itemData.itemId);
                        break;
                    default:
                        break;
                }
            }
        }
        // Queued regardless of the entries because ViewActionInstantiate always loads this image
        // into nanacolleImageView.
        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_NANACOLLE]);

        this.ViewPreped();
    }

    //--------------------------------
    protected override void ViewActionWillApper()
    {
        // Only runs after a selection has been made, e.g. when coming back from the character
        // detail panel; a set item also reopens its contents dialog.
        if (selectItemIndex != -1)
        {
            SelectCatalogItem(selectItemIndex);
            var item = this.dictCatalogItems[selectItemIndex].catalogData;
            if (item.IsSetItem)
            {
                this.OnButtonDetail();
            }
        }

        this.ViewDidApper();
    }

    //--------------------------------
    protected override void ViewActionInstantiate()
    {
        var mstCatalogData = Cache.mst.catalogData[this.selectItemId];
        // The catalog's title comes from the item master of the catalog item itself.
        UtilComponent.SetLabel(lblCatalogName, Cache.mst.item[mstCatalogData.ItemId].name);

        nanacolleImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_NANACOLLE], false);

        var cnt = 0;
        dictCatalogItems = new Dictionary<int, CatalogItemDataView>(); 
        foreach (var item in mstCatalogData.ItemData)
        {
            // ItemDisplayFlg is passed as the isHideItem argument, and the count lets each view
            // know its place in the row.
            dictCatalogItems.Add(cnt, this.MakeCatalogItemDataView(item, cnt, mstCatalogData.ItemData.Count, mstCatalogData.ItemDisplayFlg));
            ++cnt;
        }
        if(fadeAlpha != null)
        {
            // Starting at zero and tweening to one fades the list in each time it is built.
            fadeAlpha.ForceAlpha(0.0f);
            fadeAlpha.SetAlphaTo(1.0f);
        }

        this.ViewInstantiated();
    }

    //--------------------------------
    private void SetButtonState(bool isActive)
    {
        foreach (var collider in this.buttonColiders)
        {
            collider.enabled = isActive;
        }

        if (this.buttonsRootAnimator != null)
        {
            this.buttonsRootAnimator.SetBool("isActive", isActive);
        }

        if (this.reserveButtonRootAnimator != null)
        {
            // Inverted value, so when the selection buttons activate the reserve buttons
            // deactivate and vice versa.
            this.reserveButtonRootAnimator.SetBool("isActive", !isActive);
        }
    }

    //--------------------------------
    private CatalogItemDataView MakeCatalogItemDataView(MstCatalogItemData catalogData, int index, int maxCount, bool isHideItem = false)
    {
        // Each view object is named after its index under itemParent.
        var catalogChara  = PrefabBehaviour.Load<CatalogItemDataView>(PREFAB_PATH.PARTS.ITEM.CATALOG_ITEM_DATA_VIEW, this.itemParent, index.ToString());
        // Passing SelectCatalogItem as the callback makes a tap on the view select it by its
        // index.
        catalogChara.InitCatalogData(catalogData, index, maxCount, isHideItem, this.gameObject, this.SelectCatalogItem);
        catalogChara.ViewWillApper();
        return catalogChara;
    }

    //--------------------------------
    public void SelectCatalogItem(int index)
    {
        // Stored before the loop because the loop compares each key against it.
        this.selectItemIndex = index;

        foreach(var item in this.dictCatalogItems)
        {
            var isActive = this.selectItemIndex == item.Key;

            item.Value.SetActivate(isActive);

            if( isActive )
            {
                targetWorldPosition = item.Value.transform.position;
            }
        }

        // index must be a key in dictCatalogItems, otherwise the Dictionary indexer throws
        // KeyNotFoundException.
        var itemDataView = this.dictCatalogItems[this.selectItemIndex];
        var mstCatalogItemData = itemDataView.catalogData;

        var dropType = mstCatalogItemData.GetItemData().dropType;
        // The profile button appears for set items and for the three character drop types, and is
        // hidden for everything else.
        UtilComponent.SetActive(this.objProfileButton, (mstCatalogItemData.IsSetItem || 
                dropType == APP_DEFINE.DROP_TYPE.CHARA ||
                dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA ||
                dropType == APP_DEFINE.DROP_TYPE.BROOCH_CHARA )
            );

        // A BROOCH_CHARA entry matches neither branch, so lblShowDetail keeps whatever text it
        // last had.
        if( mstCatalogItemData.IsSetItem)
        {
            UtilComponent.SetLabel(lblShowDetail, MST_MESSAGE.CHARA_SELECT.SELECT_SET_ITEM);
        }
        else if((dropType == APP_DEFINE.DROP_TYPE.CHARA) || (dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA))
        {
            UtilComponent.SetLabel(lblShowDetail, MST_MESSAGE.CHARA_SELECT.SELECT_CHARA_PROFILE);
        }
        // Repositioning after toggling objProfileButton lets the grid lay out only the buttons now
        // visible.
        this.gridSelectButtons.Reposition();

        this.SetButtonState(true);
        this.DisplayTargetName(mstCatalogItemData, selectItemIndex);
    }

    //--------------------------------
    private void DisplayTargetName(MstCatalogItemData catalogItem, int targetIndex)
    {
        var catalogName = catalogItem.GetItemName();

        if (this.lblCharaName != null)
        {
            UtilComponent.SetLabel(this.lblCharaName, catalogName);
            // distanceFromMiddle is the distance from the middle of the row. For example, with 6
            // items and index 1, it is |1 - 3| = 2, so x is scaled by 1 - 0.16 = 0.84, which pulls
            // the label toward the world origin.
            var distanceFromMiddle = Mathf.Abs(targetIndex - (float)this.dictCatalogItems.Count / 2.0f);
            // The x comes from the selected entry's character image, while y and z are taken from
            // the label itself, so the label only moves horizontally.
            targetWorldPosition.x = this.dictCatalogItems[targetIndex].charaImageView.texture.transform.position.x;
            // Another case: with 5 items and index 2 the distance is |2 - 2.5| = 0.5, giving a
            // factor of 0.96.
            targetWorldPosition.x *= 1.0f -  distanceFromMiddle * 0.08f;
            targetWorldPosition.y = this.lblCharaName.transform.position.y;
            targetWorldPosition.z = this.lblCharaName.transform.position.z;
            this.lblCharaName.transform.position = targetWorldPosition;
        }


        var name = catalogName;
        var dropType = catalogItem.GetItemData().dropType;
        // Set items and brooch characters keep the item name; CHARA and SECRET_CHARA entries use
        // the character's profile name instead.
        if (!catalogItem.IsSetItem)
        {
            if ((dropType == APP_DEFINE.DROP_TYPE.CHARA) || (dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA))
            {
                name = Cache.mst.chara[catalogItem.GetItemData().itemId].mstProfile.name;
            }
        }
        if (this.lblSelectedMemberName != null)
        {
            UtilComponent.SetLabel(this.lblSelectedMemberName, string.Format(MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_BUTTON, name));
        }
    }

    //--------------------------------
    private void SendSelectCatalogItem(int index)
    {
        // select_id is the entry's position in the catalog, the same key used by dictCatalogItems.
        var data = new Dictionary<object, object>
        {
            {"item_id", this.selectItemId},
            {"select_id", index}
        };

        // On an error the callback releases the process counter taken in OnButtonDecide so the
        // player can decide again.
        var api = new ApiAccess("user/item/catalog/use", data, SuccessSendCatalogItem, _ => ProcessDecrement());
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    //--------------------------------
    private void SuccessSendCatalogItem(ServerAccess access, AppData appData)
    {
        // A missing receive_flg counts as received; when present, only the value 1 counts, so 0
        // leads to the early return.
        bool receiveFlg = true;
        if( appData["action"].ContainsKey("receive_flg"))
        {
            receiveFlg = ((int)appData["action"]["receive_flg"] == 1);
        }

        if ( !receiveFlg )
        {
            // When the server reports nothing was received, the counter is released and the panel
            // stays open without a message.
            ProcessDecrement();
            return;
        }

        var str = string.Empty;
        var item = dictCatalogItems[selectItemIndex].catalogData;
        // Set items and single quantities use the plain message; e.g. a quantity of 3 uses
        // RECEIVE_ITEM_MULTI with 3 filled in.
        if (item.IsSetItem || item.GetItemData().itemQuantity == 1)
        {
            str += string.Format(MST_MESSAGE.CHARA_SELECT.RECEIVE_ITEM, item.GetItemName());
        }
        else 
        {
            str += string.Format(MST_MESSAGE.CHARA_SELECT.RECEIVE_ITEM_MULTI, item.GetItemName(), item.GetItemData().itemQuantity);
        }

        // Both buttons leave for the use-item top panel, so the process counter is never released
        // on this path.
        DialogManager.Show<MessageDialogController>(false)
            .SetMessage(str, 0)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE, _ => AppMgrs.scene.NextMulti(new UseItemDisplayOption(), new UseItemTopPanelDisplayOption(false)))
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, _ => AppMgrs.scene.NextMulti(new UseItemDisplayOption(), new UseItemTopPanelDisplayOption(false)));
    }

    //--------------------------------
    public void OnButtonDecide()
    {
        // isProcess stays true from a decision until its dialog is cancelled or its request fails
        // or is refused, so extra taps are ignored.
        if (this.isProcess)
        {
            return;
        }

        this.ProcessIncrement();

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // Needs a current selection, since dictCatalogItems is indexed with selectItemIndex;
        // choosing reselect clears the buttons and releases the counter.
        DialogManager.Show<CatalogItemSelectDialogController>(false).SetData(
                Cache.mst.catalogData[this.selectItemId], this.dictCatalogItems[this.selectItemIndex].catalogData
            ).SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE,  APP_DEFINE.SE_ID.DONE, _ => this.SendSelectCatalogItem(this.selectItemIndex))
            .SetCancelButton(MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_RESELECT,  APP_DEFINE.SE_ID.CANCEL, _ =>
            {
                this.OnButtonCancel();
                this.ProcessDecrement();
            });
    }

    //--------------------------------
    public void OnClickButtonDetail()
    {
        // Adds the tap sound, which ViewActionWillApper skips when it reopens details directly.
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        this.OnButtonDetail();
    }

    //--------------------------------
    private void OnButtonDetail()
    {
        var mstCatalogItemData = dictCatalogItems[selectItemIndex].catalogData;
        var catalog = Cache.mst.catalogData[this.selectItemId];

        // Set items show their contents in a dialog and cancel the selection only when that dialog
        // is closed.
        if (mstCatalogItemData.IsSetItem)
        {
            DialogManager.Show<CatalogItemListDialog>(false).SetData(mstCatalogItemData.ItemData).SetDecideAction(_ => this.OnButtonCancel());
            return;
        }
        var item = mstCatalogItemData.GetItemData();
        switch (item.dropType)
        {
            case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
            case APP_DEFINE.DROP_TYPE.BROOCH_CHARA:
            case APP_DEFINE.DROP_TYPE.CHARA:
                {
                    var mstChara = Cache.mst.chara[item.itemId];

                    var isSecret = item.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA;

                    // Only BROOCH_CHARA passes a brooch list; isSecret is true only for
                    // SECRET_CHARA.
                    var broochListData = item.dropType == APP_DEFINE.DROP_TYPE.BROOCH_CHARA ? item.BroochDataList : null;

                    var nextDisplayOption = new CharaDetailPanelDisplayOption(new ViewCharaData(mstChara, isSecret), catalog.ItemDisplayFlg, broochListData);
                    // Carries this panel's BGM id over to the detail panel.
                    nextDisplayOption.SetBgmID( this.panelDispOpt.BgmId );
                    AppMgrs.scene.Next(nextDisplayOption, false);
                    break;
                }
            default:
                break;

        }
        // Runs after navigation too, so the buttons are inactive on return until
        // ViewActionWillApper reselects the stored index.
        this.OnButtonCancel();
    }

    //--------------------------------
    public void OnButtonCancel()
    {
        // selectItemIndex is left unchanged, so the last choice can still be restored later.
        SetButtonState(false);
        foreach(var item in this.dictCatalogItems)
        {
            item.Value.SetActivate(true);
        }
    }

    //--------------------------------
    public void OnPushBack()
    {
        AppMgrs.scene.headerCtrl.OnBack();
    }

}
