/*
 * Shows the player's usable items in a scrolling grid. Prep fetches the item list from the server
 * into Cache.user and, on an error, still finishes prep after showing it, so the panel opens with
 * whatever the cache holds. Each appearance rebuilds the grid from that cache: every use item
 * first, then cure items that have a nonzero count and, if tied to an event, whose event is
 * currently open. Cure item views receive CreateList so they can trigger a full rebuild, and the
 * "no item" notice shows when the grid ends up empty.
 */
using UnityEngine;

using UniRx;

using DG.Tweening;

public class UseItemListPanel : PanelController
{
    [SerializeField]
    private UIScrollView itemListScrollView;

    [SerializeField]
    private UIGrid itemListGrid;

    [SerializeField]
    private GameObject noItem;
    [SerializeField]
    private UILabel noItemText;
    [SerializeField]
    private UILabel noItemTextShadow;

    //--------------------------------
    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(this.noItemText, MST_MESSAGE.ITEM.NO_ITEM);
        UtilComponent.SetLabel(this.noItemTextShadow, MST_MESSAGE.ITEM.NO_ITEM);

        // 使用型アイテム一覧取得
        System.Action<ServerAccess, AppData> endSuccess =
            (_, response) =>
            {
                Cache.user.SetUseItemData(response["action"]["item_list"], true);
                this.ViewPreped();
            };
        System.Action<Access> endError = (access) =>
            {
                // ViewPreped is still called after the error so the panel lifecycle continues.
                this.ApiErrorViewApper(access);
                this.ViewPreped();
            };

        var api = new ApiAccess("user/item/list/index",null,endSuccess,endError);
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    //--------------------------------
    protected override void ViewActionWillApper()
    {
        CreateList();

        this.ViewDidApper();
    }

    //--------------------------------
    private void CreateList()
    {
        // 一度リスト内容をまっさらにする
        UtilComponent.DestroyChildren(this.itemListGrid.gameObject);

        // Use items are added without filtering.
        foreach (var item in Cache.user.useItemHaving)
        {
            var itemData = PrefabBehaviour.Load<UseItemDataView>(PREFAB_PATH.PARTS.ITEM.USE_ITEM_DATA_VIEW, this.itemListGrid.transform, "item");
            itemData.SetItem(item.Value);
            itemData.ViewWillApper();
        }

        foreach (var item in Cache.user.userCureItemHaving)
        {
            if (item.Value.itemCount == 0)
            {
                continue;
            }
            // A positive eventId ties the item to an event, and it is listed only while the
            // current time is within that event's open and close dates.
            if (item.Value.mstCureItemData.eventId > 0)
            {
                var event_ = Cache.mst.mstEventData[item.Value.mstCureItemData.eventId];
                if (!AppDateTime.IsWithIn(event_.openDate, event_.closeDate))
                {
                    continue;
                }
            }
            var itemData = PrefabBehaviour.Load<CureItemDataView>(PREFAB_PATH.PARTS.ITEM.CURE_CONSUME_ITEM_DATA_VIEW, this.itemListGrid.transform, "cureItem");
            // CreateList is passed as the view's callback so it can rebuild the whole list.
            itemData.InitItem(item.Value, CreateList);
            itemData.ViewWillApper();
        }

        UtilComponent.SetActive(this.noItem, itemListGrid.transform.childCount == 0);

        // Layout waits one frame for the newly loaded rows, then the scroll view returns to its
        // start; AddTo(this) disposes the subscription with this component.
        Observable.NextFrame().First().Subscribe(_ =>
        {
            this.itemListGrid.Reposition();
            this.itemListScrollView.ResetPosition();
        }).AddTo(this);
    }
}
