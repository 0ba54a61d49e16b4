/*
 * Draws one row of the exchange shop list: the item's icon, name, description, held count,
 * remaining exchanges and exchange button. ViewUpdate chooses the tap handler. It opens the
 * exchange dialog when the coins cover one exchange, opens an error dialog when they don't, and
 * does nothing once the limit is used up. When the dialog confirms, ChangeItemCount updates the
 * remaining-count display and reports the item and count to the callback given in Init.
 */
using UnityEngine;
using System;

public class EventMofuExchangeItemDataView : MonoBehaviour
{
    [SerializeField]
    private GameImageView itemIconImageView;

    [SerializeField, DisplayName("名称")]
    private UILabel[] nameLabels;

    [SerializeField, DisplayName("説明")]
    private UILabel[] descLabels;

    [SerializeField, DisplayName("所持数")]
    private UILabel haveLabel;

    [SerializeField, DisplayName("残り交換回数")]
    private UILabel remineLabel;

    [SerializeField, DisplayName("獲得スタンプ"), Tooltip("すべて獲得時に表示")]
    private GameObject getStamp;

    [SerializeField, DisplayName("交換ボタン")]
    private UISprite buttonSprite;

    [SerializeField, DisplayName("交換ボタン文言")]
    private UILabel buttonLabel;

    [SerializeField, DisplayName("交換ボタン当たり判定")]
    private BoxCollider buttonCollider;

    [SerializeField]
    private GameImageView useItemImageView;

    [SerializeField]
    private GameObject activeObject;

    [SerializeField]
    private GameObject deactiveObject;

    MstEventMofuExchangeItem exchangeItemData;
    /// <summary>
    /// Exchanges done so far. It is kept at 0 for unlimited items.
    /// </summary>
    int exchangeCount;
    Action<MstEventMofuExchangeItem, int> callback;

    int needCount;
    int useHaveCount;
    int getHaveCount;

    /// <summary>
    /// Current tap handler chosen by ViewUpdate; null when no exchange is possible.
    /// </summary>
    Action onExchange;

    /// <summary>
    /// The callback is stored before drawing. ChangeItemCount calls it without a null check, so
    /// rows must be set up through Init.
    /// </summary>
    public void Init(MstEventMofuExchangeItem itemData, int count, int have, Action<MstEventMofuExchangeItem, int> callback)
    {
        this.callback = callback;
        ViewUpdate(itemData, count, have);
    }

    public void ViewUpdate(MstEventMofuExchangeItem itemData, int count, int have)
    {
        exchangeItemData = itemData;
        needCount = itemData.NeedCoin;
        // Coins are read from the cache on every update, so a redraw picks up coin changes made by
        // the shop panel.
        useHaveCount = Cache.user.EventMofuStatus.Coin;
        getHaveCount = have;

        var itemFormat = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_ITEM_ICON];
        // 必要アイテム.
        useItemImageView.LoadImageName(string.Format(itemFormat, 1));
        // 交換するアイテム.
        itemIconImageView.LoadImageName(string.Format(itemFormat, itemData.GetItemId));

        UILabelExtension.SetLabel(haveLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_HAVE_ITEM + "　{0}", getHaveCount));

        // Re-enabled on every update because a sold-out state turns it off, and rows are redrawn
        // with other items after the panel re-sorts.
        buttonCollider.enabled = true;

        // Affordable means the coins cover at least one exchange.
        if (needCount <= useHaveCount)
        {
            onExchange = SuccessExchange;
            activeObject.SafeActive(true);
            deactiveObject.SafeActive(false);
            buttonSprite.spriteName = "btn_bg";
        }
        else
        {
            onExchange = ErrorExchange;
            activeObject.SafeActive(false);
            deactiveObject.SafeActive(true);
            buttonSprite.spriteName = "btn_gray";
        }

        UILabelExtension.SetLabel(buttonLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_NUM_BUTTON, needCount));

        if (itemData.IsUnlimited)
        {
            exchangeCount = 0;
            UILabelExtension.SetLabel(remineLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_NO_LIMIT_COUNT);
            getStamp.SafeActive(false);
        }
        else
        {
            exchangeCount = count;
            var remine = itemData.MaxExchangeCount - exchangeCount;
            // Example: max 3 with 3 done gives 0 remaining. The sold-out state then overrides the
            // affordability branch: grey button, no handler, no collider, stamp shown.
            if (0 < remine)
            {
                UILabelExtension.SetLabel(remineLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_LIMITED_COUNT, remine));
                getStamp.SafeActive(false);
            }
            else
            {
                activeObject.SafeActive(false);
                deactiveObject.SafeActive(true);
                getStamp.SafeActive(true);

                UILabelExtension.SetLabel(buttonLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_NO_EXCHANGE);
                UILabelExtension.SetLabel(remineLabel, string.Empty);
                buttonSprite.spriteName = "btn_gray";
                onExchange = null;
                buttonCollider.enabled = false;
            }
        }

        // Name and description come from the item master by item id. Every label in each array
        // gets the same text.
        var itemData2 = Cache.mst.EventMofuItem[itemData.GetItemId];
        for (var i = 0; i < nameLabels.Length; i++)
        {
            UILabelExtension.SetLabel(nameLabels[i], itemData2.Name);
        }

        for (var i = 0; i < descLabels.Length; i++)
        {
            UILabelExtension.SetLabel(descLabels[i], itemData2.Description);
        }
    }

    public void OnExchange()
    {
        if (onExchange != null)
        {
            onExchange();
        }
    }

    private void SuccessExchange()
    {
        // The data array order matches the dialog's SetData indices, and the decide action
        // receives the chosen count as args[0].
        DialogManager.Show<EventMofuExchangeDialogController>()
            .SetMessage(MESSAGE_DEFINE.EVENT.EVENT_EXCHANGE_CHECK)
            .SetData(new object[] { getHaveCount, exchangeCount, exchangeItemData })
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL)
            .SetDecideAction(args =>
            {
                ChangeItemCount((int)args[0]);
            });
    }

    private void ErrorExchange()
    {
        // Passes the coin icon texture, the coins needed and the coins held.
        DialogManager.Show<EventExchangeErrorDialogController>().SetData(new object[] { useItemImageView.GetTexture(), needCount, useHaveCount });
    }

    /// <summary>
    /// Example: max 5 with 2 done, exchanging 3 gives 5 done, 0 remaining and the stamp shown. The
    /// button is not changed here; the shop panel's callback redraws every row through ViewUpdate.
    /// </summary>
    private void ChangeItemCount(int count)
    {
        exchangeCount += count;
        if (exchangeItemData.IsUnlimited)
        {
            UILabelExtension.SetLabel(remineLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_NO_LIMIT_COUNT);
            getStamp.SafeActive(false);

            exchangeCount = 0;
        }
        else
        {
            var remine = exchangeItemData.MaxExchangeCount - exchangeCount;
            UILabelExtension.SetLabel(remineLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_LIMITED_COUNT, remine));
            getStamp.SafeActive(remine == 0);
        }

        callback(exchangeItemData, count);
    }
}
