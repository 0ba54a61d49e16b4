/*
 * Item list dialog that loads one catalog item view per ItemApiData into the table under a fixed
 * title. Every item receives the same hide-detail flag and a callback that forwards to this
 * dialog's decideAction.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテムリストダイアログ
/// </summary>
public class CatalogItemListDialog : BaseDialogController
{
    [SerializeField] private UILabel  _title;
    [SerializeField] private UITable  _table;

    private List<ItemApiData> itemDatas;
    private bool              isHideDetailButton;

    public override string Path
    {
        get { return "Prefabs/Dialog/Catalog/CatalogItemListDialog"; }
    }

    public override DialogController SetData(params object[] args)
    {
        itemDatas          = this.GetArgs<List<ItemApiData>>(0, args);
        // Argument 0 is the item list and argument 1 the flag that hides each item's detail
        // button.
        isHideDetailButton = this.GetArgs<bool>(1, args);
        return this;
    }

    protected override void ViewActionPrep()
    {
        _title.SetLabel(MST_MESSAGE.CHARA_SELECT.CATALOG_ITEM_LIST_MODAL_TITLE);

        // An empty list shows only the title.
        foreach (var itemData in itemDatas)
        {
            var item = PrefabBehaviour.Load<CatalogItemContentDataView>(PREFAB_PATH.PARTS.CATALOG.CATALOG_ITEM_CONTENT_DATA_VIEW, _table.transform);
            item.Init(itemData, isHideDetailButton, () =>
            {
                // The lambda reads decideAction when the item fires, not when it is built, so an
                // action set after preparation is still used.
                if (decideAction != null) decideAction.Invoke();
            });

            item.ViewWillApper();
        }

        ViewPreped();
    }
}
