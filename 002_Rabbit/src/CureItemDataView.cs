/*
 * Displays one owned cure item with its icon, count, name, description and use-button text, and
 * hands the use action to a CureItemModel. The model is created with UpdateCount as its callback.
 * UpdateCount re-reads the user's cached holdings, then either refreshes the count or calls the
 * callback given to InitItem.
 */
using UnityEngine;


public class CureItemDataView : BaseDataView
{
    //アイコン
    public GameImageView itemImage;
    //アイテム名
    public UILabel lblItemName;
    //所持数
    public UILabel lblItemNum;
    //アイテム説明文
    public UILabel lblItemDescription;
    //使用するボタンテキスト
    public UILabel lbluse;


    public UserCureItemData cureItemData;

    //選択表示 (CureItemShowModalController の選択リスト用)
    public GameObject spSelect;
    public GameObject spShadow;
    public bool isSelect;

    Rabbit.Model.CureItemModel model;

    System.Action callback;

    /// <summary>
    /// Must run before OnItem, because it creates the model that OnItem uses.
    /// </summary>
    public void InitItem(UserCureItemData itemData, System.Action callback)
    {
        model = new Rabbit.Model.CureItemModel(itemData, UpdateCount);
        cureItemData = itemData;
        this.callback = callback;
        //画像
        itemImage.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE;
        itemImage.LoadItemImage(cureItemData.mstCureItemData.itemId);
        //所持数
        UtilComponent.SetLabel(lblItemNum, string.Format("x{0}", itemData.itemCount));
        //アイテム名
        UtilComponent.SetLabel(lblItemName, cureItemData.mstCureItemData.itemName);
        //アイテム説明文
        UtilComponent.SetLabel(lblItemDescription, cureItemData.mstCureItemData.description);
        //ボタン
        UtilComponent.SetLabel(lbluse, MST_MESSAGE.BUTTON.USE_ITEM);
    }

    public void OnItem()
    {
        model.CheckLife();
    }

    /// <summary>
    /// Replaces cureItemData with the cached entry so later reads see the current count.
    /// </summary>
    void UpdateCount()
    {
        // A missing key and a count of zero are both treated as used up, and either one goes to
        // the callback instead of the label.
        if(Cache.user.userCureItemHaving.ContainsKey(cureItemData.mstCureItemData.itemId) &&  Cache.user.userCureItemHaving[cureItemData.mstCureItemData.itemId].itemCount > 0)
        {
            cureItemData = Cache.user.userCureItemHaving[cureItemData.mstCureItemData.itemId];
            UtilComponent.SetLabel(lblItemNum, string.Format("x{0}", cureItemData.itemCount));
        }
        else
        {
            callback();
        }
    }
}
