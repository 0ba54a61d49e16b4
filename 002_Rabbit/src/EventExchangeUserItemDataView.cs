/*
 * Shows event item counts on an exchange screen. InitUserItem fills a row with the user's
 * holdings, and SetAfterCountLabel previews what remains after a number of exchanges. InitNeedItem
 * fills a row with the amount one exchange needs. Both read the exchange's needItemData by the
 * EVENT_ITEM drop type and then the item ID, and SetAfterCountLabel relies on InitUserItem having
 * set userData first.
 */
using System;
using UnityEngine;

public class EventExchangeUserItemDataView : BaseDataView
{
    public EventItemDataView itemDataView;
    public GameImageView imageView;
    public UILabel lblCount;
    public GameObject objBack;
    public UILabel lblAfterCount;
    /// <summary>
    /// Assigned only by InitUserItem and read by SetAfterCountLabel.
    /// </summary>
    public UserEventItemData userData { get; private set; }

    /// <summary>
    /// ユーザーのアイテム情報を設定
    /// </summary>
    /// <param name="itemData"></param>
    public void InitUserItem(MstEventItemData itemData, UserEventItemData userData)
    {
        this.userData = userData;
        itemDataView.InitEvnetItemData(itemData, userData);
        // The back object stays hidden for held-item rows and is shown only by InitNeedItem.
        UtilComponent.SetActive(objBack, false);
    }

    /// <summary>
    /// 交換するアイテムの個数を表示
    /// </summary>
    /// <param name="exchangeItemData"></param>
    /// <param name="count"></param>
    public void SetAfterCountLabel(MstEventExchangeItemData exchangeItemData, int count)
    {
        string format = "{0}";
        // With no exchange data the label is left as it was.
        if (exchangeItemData != null)
        {
            // Remaining equals held minus count times the per-exchange need, e.g. 20 held, 3
            // exchanges and 5 needed each gives 5; the result is not clamped, so a count beyond
            // holdings shows a negative number.
            UtilComponent.SetLabel(lblAfterCount, String.Format(format, userData.itemCount - (count * exchangeItemData.needItemData[APP_DEFINE.DROP_TYPE.EVENT_ITEM][userData.itemId].itemQuantity)));
        }
    }


    /// <summary>
    /// 交換に必要なアイテムの個数を表示
    /// </summary>
    public void InitNeedItem(MstEventItemData itemData, MstEventExchangeItemData exchangeItemData)
    {
        string format = "{0}";
        imageView.LoadImageName(itemData.imageUrl);
        UtilComponent.SetActive(objBack, true);
        // Shows the quantity of this item that one exchange needs.
        UtilComponent.SetLabel(lblCount, String.Format(format, exchangeItemData.needItemData[APP_DEFINE.DROP_TYPE.EVENT_ITEM][itemData.itemId].itemQuantity));
    }
}
