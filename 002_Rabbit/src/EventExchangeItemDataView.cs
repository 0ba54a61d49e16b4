/*
 * Renders one exchange-shop entry and runs its exchange flow. ViewUpdate reads the first cost item
 * to decide whether the player can afford the exchange and picks the handler that OnExchange will
 * call. It then applies the remaining-count, not-yet-open and label settings. A confirmed dialog
 * reaches ChangeItemCount, which updates the stored count and labels and hands the result to the
 * callback given to Init. Init must run before an exchange is confirmed, because ChangeItemCount
 * calls that callback without checking it.
 */
using UnityEngine;
using System;

public class EventExchangeItemDataView : ItemInfoDataView
{

    [SerializeField, DisplayName("名称")]
    UILabel[] nameLabels;                   
    [SerializeField, DisplayName("説明")]
    UILabel[] descLabels;

    [SerializeField, DisplayName("所持数")]
    UILabel haveLabel;
    [SerializeField, DisplayName("残り交換回数")]
    UILabel remineLabel;
    [SerializeField, DisplayName("獲得スタンプ"), Tooltip("すべて獲得時に表示")]
    GameObject getStamp;

    [SerializeField, DisplayName("限定バッジ")]
    GameObject limitedBadge;
    [SerializeField, DisplayName("限定バッジ文言 (限)")]
    UILabel limitedLabel;
    [SerializeField, DisplayName("交換ボタン")]
    UISprite buttonSprite;
    [SerializeField, DisplayName("交換ボタン文言")]
    UILabel buttonLabel;
    [SerializeField, DisplayName("交換ボタン当たり判定")]
    BoxCollider buttonCollider;

    [SerializeField]
    GameImageView itemView;

    [SerializeField, DisplayName("未解放時のマスク")]
    GameObject objShadow;
    [SerializeField, DisplayName("交換開始日")]
    UILabel lblStartExchangeDate;

    /// <summary>
    /// Exchanges made so far; kept at 0 for unlimited entries.
    /// </summary>
    int exchangeCount;
    Action<MstEventExchangeItemData, int> callback;

    /// <summary>
    /// needCount and useHaveCount come from the first cost item; getHaveCount is the owned amount
    /// of the item received.
    /// </summary>
    int needCount;
	int useHaveCount;
	int getHaveCount;

    /// <summary>
    /// Handler for the exchange button: the confirmation dialog, the error dialog, or null once the
    /// limit is reached.
    /// </summary>
    Action onExchange;

    public MstEventExchangeItemData exchangeItemData { get; private set; }

    [SerializeField]
    GameObject activeObject;
    [SerializeField]
    GameObject deactiveObject;

    public void Init(MstEventExchangeItemData itemData, int count, int have, Action<MstEventExchangeItemData, int> callback)
    {
        this.callback = callback;

        ViewUpdate(itemData, count, have);
    }

    public void ViewUpdate(MstEventExchangeItemData itemData, int count, int have)
    {
        exchangeItemData = itemData;

        // 必要な交換数と個数
        needCount = 0;
        // With an empty item list both counts stay 0, so the entry counts as affordable.
        useHaveCount = 0;
		getHaveCount = have;
        // アイコンと必要数設定
        if (0 < exchangeItemData.itemList.Count)
        {
            // Only the first cost item is read; any further entries change neither the icon, the
            // check nor the dialogs.
            ItemApiData item = exchangeItemData.itemList[0];
            itemView.LoadExchangeItem(item.dropType, item.itemId);
            needCount = item.itemQuantity;
            useHaveCount = ItemUtility.GetHaveItemCount(item);
        }

        // 入手データ
        SetItemLabel(exchangeItemData.getItemDropType, exchangeItemData.getItemId, exchangeItemData.getItemCount, 0);

        // だがしかし、入手データが所持数に影響しない場合は非表示にする

        if (IsShowHaveLabel(exchangeItemData.getItemDropType))
        {
            UtilComponent.SetLabel(haveLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_HAVE_ITEM + "　{0}", getHaveCount));
        }
        else
        {
			// Currency and point results, as listed in IsShowHaveLabel, get an empty owned label.
			UtilComponent.SetLabel(haveLabel, string.Empty);
        }

        // 当たり判定
        buttonCollider.enabled = true;

        // 必要数不足チェック
        if (needCount <= useHaveCount)
        {
            // Enough owned items make the button open the confirmation dialog; otherwise it opens
            // the error dialog, e.g. when 10 are needed and 7 are owned.
            onExchange = SuccessExchange;
            UtilComponent.SetActive(activeObject, true);
            UtilComponent.SetActive(deactiveObject, false);
            buttonSprite.spriteName = "btn_bg";
        }
        else
        {
            onExchange = ErrorExchange;
            UtilComponent.SetActive(activeObject, false);
            UtilComponent.SetActive(deactiveObject, true);
            buttonSprite.spriteName = "btn_gray";
        }
        UtilComponent.SetLabel(buttonLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_NUM_BUTTON, needCount));

        // 交換回数設定
        if (exchangeItemData.isUnlimited)
        {
            // Unlimited entries never count exchanges and never show the stamp.
            exchangeCount = 0;
            UtilComponent.SetLabel(remineLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_NO_LIMIT_COUNT);
            UtilComponent.SetActive(getStamp, false);
        }
        else
        {
            exchangeCount = count;

            // Exchanges left, e.g. a maximum of 5 with 3 done leaves 2.
            int remine = exchangeItemData.maxExchangeCount - exchangeCount;
            if (0 < remine)
            {
                UtilComponent.SetLabel(remineLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_LIMITED_COUNT, remine));
                UtilComponent.SetActive(getStamp, false);
            }
            else
            {
                // Limit reached: this overrides the affordability state set above, so the block
                // must stay after it; the button loses its handler and its collider is turned off.
                UtilComponent.SetActive(activeObject, false);
                UtilComponent.SetActive(deactiveObject, true);

                UtilComponent.SetActive(getStamp, true);
                UtilComponent.SetLabel(buttonLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_NO_EXCHANGE);
                UtilComponent.SetLabel(remineLabel, string.Empty);
                buttonSprite.spriteName = "btn_gray";
                onExchange = null;
                buttonCollider.enabled = false;
            }
        }

        // An entry that is not yet shown gets the opening date text and the shadow mask.
        if (!exchangeItemData.isShow)
        {
            UtilComponent.SetLabel(lblStartExchangeDate,
                string.Format(
                    MST_MESSAGE.EXCHANGE.EXCHANGE_STATE_DATE,
                    exchangeItemData.openDate.ConvertFromLanguage().ToString("yyyy/MM/dd HH:mm")
                )
            );
        }

        UtilComponent.SetActive(objShadow, !exchangeItemData.isShow);

        for (int i = 0; i < nameLabels.Length; ++i)
        {
            // Every name and description label gets the same text.
            UtilComponent.SetLabel(nameLabels[i], itemData.itemName);
        }

        for (int i = 0; i < descLabels.Length; ++i)
        {
            UtilComponent.SetLabel(descLabels[i], itemData.description);
        }

        UtilComponent.SetActive(limitedBadge, itemData.isLimited);
        UILabelExtension.SetLabel(limitedLabel, MST_MESSAGE.BOX_GACHA.LIMITED_BADGE);
    }

    public void OnExchange()
    {
        // Does nothing when no handler is set, as happens after the limit is reached.
        if (null != onExchange)
        {
            onExchange();
        }
    }

    void SuccessExchange()
    {
		
        // The dialog's decide action passes back the item data and a count as args[0] and args[1];
        // cancel has no action.
        DialogManager.Show<EventExchangeCheckDialogController>(false)
            .SetMessage(MESSAGE_DEFINE.EVENT.EVENT_EXCHANGE_CHECK, 0)
            .SetData(getHaveCount, exchangeCount, exchangeItemData)
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, null, 0)
            .SetDecideAction((args) =>
            {
                ChangeItemCount((MstEventExchangeItemData)args[0], (int)args[1]);
            })
        ;
    }

    void ErrorExchange()
    {
        // Shows the cost item's icon with the required and owned amounts.
        DialogManager.Show<EventExchangeErrorDialogController>(false)
                .SetData(
                    itemView.GetTexture(),
                    needCount,
                    useHaveCount
                );
    }

    /// <summary>カウント数を変更します</summary>
    void ChangeItemCount(MstEventExchangeItemData exchangeItemData, int count)
    {
        // The count is added before the limit check, e.g. 3 done plus 2 against a maximum of 5
        // leaves 0 and shows the stamp.
        exchangeCount += count;

        // 交換回数設定
        if (this.exchangeItemData.isUnlimited)
        {
            UtilComponent.SetLabel(remineLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_NO_LIMIT_COUNT);
            UtilComponent.SetActive(getStamp, false);
            exchangeCount = 0;
        }
        else
        {
            // Limits come from the stored entry, while the callback below receives the data the
            // dialog passed back.
            int remine = this.exchangeItemData.maxExchangeCount - exchangeCount;
            UtilComponent.SetLabel(remineLabel, string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_LIMITED_COUNT, remine));
            // The stamp appears only at exactly 0 remaining.
            UtilComponent.SetActive(getStamp, (remine == 0));
        }

        // The button state, handler and collider are not changed here; only the labels, the stamp
        // and the stored count are.
        callback(exchangeItemData, count);
    }

    /// <summary>
    /// 所持数を表示してよいか判断
    /// </summary>
	bool IsShowHaveLabel(APP_DEFINE.DROP_TYPE dropType)
	{
		// Returns false for the eight currency and point types listed, and true for any other drop
		// type.
		switch (dropType)
		{
			//交換の対象にコインが含まれた場合
			case APP_DEFINE.DROP_TYPE.PAID_COIN:
			case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
			case APP_DEFINE.DROP_TYPE.GAME_COIN:
			case APP_DEFINE.DROP_TYPE.GACHA_PT:
			case APP_DEFINE.DROP_TYPE.EVENT_POINT:
			case APP_DEFINE.DROP_TYPE.SCOUT_POINT:
			case APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT:
			case APP_DEFINE.DROP_TYPE.HALL_COIN:
				//所持数は表示しない
				return false;

			default:
				//交換の対象が通常のアイテムの場合
				//所持数を表示する
				return true;
		}
	} 

}
