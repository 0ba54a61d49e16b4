/*
 * Shows one reward item on a result screen. Pudding-type drops get a dedicated sub-view, and every
 * other drop type uses the base item label setup.
 */
using System.Linq;
using UnityEngine;


public class ResultItemDataView : ItemInfoDataView
{
    [SerializeField]
    private PuddingItemDataView _puddingItem;

    public void SetItemLabel(ItemApiData itemData, int isGift = 0)
    {
        var type = itemData.dropType;

        //ぷち投稿かどうかの判定。
        //ぷち投稿はスタンプ格納なので、初期の3つと、今届けられてるスタンプを表示するように
        //非表示は非アクティブにするだけなので、スタンプ数が増えててもレイアウトや使い回しで対応できる
        if (type == APP_DEFINE.DROP_TYPE.PUDDING_ITEM)
        {

            // Every direct child is deactivated first and only _puddingItem is switched back on,
            // so no base item parts stay visible.
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }

            // LINQ First throws InvalidOperationException when no master entry has this item id.
            var stamp = Cache.mst.puddingItem.First(e => e.Value.ItemId == itemData.itemId).Value;
            _puddingItem.gameObject.SetActive(true);
            _puddingItem.Init(stamp);
        }
        else 
        { 
            // Forwards to the base overload with the fields of the API data.
            SetItemLabel(itemData.dropType, itemData.itemId, itemData.itemQuantity, isGift);
        }
    }

}
