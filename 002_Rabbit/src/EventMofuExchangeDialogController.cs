/*
 * Shows a confirmation dialog where the player picks how many of one exchange item to get with
 * event coins, then sends the exchange to the server. SetData must run first, because
 * ViewActionPrep reads the stored item data. ViewActionPrep works out the largest allowed count
 * from the coins held and any remaining limit, then sets up the slider. ChangeSliderValue turns
 * the slider position into a count and refreshes the labels and arrow buttons. OnDecideButton
 * sends the id and count, hides the dialog, shows a result message and passes the chosen count to
 * decideAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventMofuExchangeDialogController : BaseDialogController
{
    // 交換アイテム.
    [SerializeField, Header("交換アイテム")]
    private GameImageView exchangeItemView;
    [SerializeField]
    private UILabel exchangeItemNameLabel;
    [SerializeField]
    private UILabel exchangeItemHaveLabel;
    [SerializeField]
    private UILabel exchangeItemHaveCountLabel;
    [SerializeField]
    private UILabel exchangeItemCountLabel;
    [SerializeField]
    private UISlider slider;

    // 必要アイテム.
    [SerializeField, Header("必要アイテム")]
    private GameImageView needItemView;
    [SerializeField]
    private UILabel needHaveItemLabel;
    [SerializeField]
    private UILabel needItemBeforeLabel;
    [SerializeField]
    private UILabel needItemAfterLabel;

    [SerializeField]
    private UISprite leftButton;
    [SerializeField]
    private UISprite rightButton;

    public UILabel lblDone;

    /// <summary>
    /// Upper bound for count: the smaller of what the coins can pay for and what the limit still
    /// allows.
    /// </summary>
    private int maxCount = 0;
    int count = 1;

    MstEventMofuExchangeItem exchangeItemData;
    int maxExchangeCount;

    /// <summary>
    /// Slider fraction for one step of count. Set by InitSlider and used by the arrows and by
    /// ChangeSliderValue.
    /// </summary>
    private float addValue;
    private const int SLIDER_MAX_VALUE = 1;

    private int needCount;
    private int useHaveCount;
    private int getHaveCount;
    private const string unit = "個";
    private int exchangeCount;

    public override string Path
    {
        get { return "Prefabs/Dialog/MofuGame/MofuExchangeDialog"; }
    }

    /// <summary>
    /// Arguments by index: 0 is the held amount of the item being received, 1 is exchanges already
    /// done, 2 is the exchange master row. EventMofuExchangeItemDataView.SuccessExchange builds the
    /// array in this order.
    /// </summary>
    public override DialogController SetData(params object[] args)
    {
        getHaveCount = GetArgs<int>(0, args);
        exchangeCount = GetArgs<int>(1, args);
        exchangeItemData = GetArgs<MstEventMofuExchangeItem>(2, args);
        return this;
    }

    /// <summary>
    /// Appends the unit constant to the number, so 5 becomes "5" followed by unit.
    /// </summary>
    private string AddUnit(int amount)
    {
        return amount.ToString() + unit;
    }

    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblDone, MESSAGE_DEFINE.BUTTON.DONE);
        SetButtonActive(leftButton, false);
        SetButtonActive(rightButton, false);

        // Each time the dialog opens it starts at a count of one.
        count = 1;
        // 交換アイテム.
        string fileName = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_ITEM_ICON];
        exchangeItemView.LoadImageName(string.Format(fileName, exchangeItemData.GetItemId));

        string itemName = Cache.mst.EventMofuItem[exchangeItemData.GetItemId].Name;
        UtilComponent.SetLabel(exchangeItemNameLabel, itemName);
        UtilComponent.SetLabel(exchangeItemHaveLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_HAVE_ITEM);
        UtilComponent.SetLabel(exchangeItemHaveCountLabel, AddUnit(getHaveCount));
        UtilComponent.SetLabel(exchangeItemCountLabel, AddUnit(count));

        maxExchangeCount = 0;

        UtilComponent.SetLabel(needHaveItemLabel, MST_MESSAGE.EXCHANGE.EXCHANGE_HAVE_ITEM);
        needCount = exchangeItemData.NeedCoin;
        useHaveCount = Cache.user.EventMofuStatus.Coin;
        // The needed coin uses the item icon format with id 1, the same image the shop panel shows
        // for coins.
        needItemView.LoadImageName(string.Format(fileName, 1));
        UILabelExtension.SetLabel(needItemBeforeLabel, AddUnit(useHaveCount));
        // Coins left after paying for count. For example, with 100 coins and NeedCoin 30, one
        // exchange leaves 70.
        UILabelExtension.SetLabel(needItemAfterLabel, AddUnit(useHaveCount - needCount * count));
        // Integer division gives how many exchanges the coins cover, so 100 / 30 gives 3.
        maxExchangeCount = useHaveCount / needCount;

        maxCount = 0;
        // For unlimited items only the coins cap the count. Otherwise the cap is the smaller of
        // the remaining limit and the affordable count. Example: max 5, done 3, affordable 3 gives
        // a maxCount of 2.
        if (exchangeItemData.IsUnlimited)
        {
            maxCount = maxExchangeCount;
        }
        else
        {
            maxCount = exchangeItemData.MaxExchangeCount - exchangeCount;
            if (maxExchangeCount <= maxCount)
            {
                maxCount = maxExchangeCount;
            }
        }

        InitSlider(maxCount);

        ViewPreped();
    }

    /// <summary>
    /// スライダー初期化.
    /// </summary>
    private void InitSlider(int step)
    {
        // With one step the slider is locked at its full value. With more steps, each step is
        // 1/(step-1) of the slider. For step 3, addValue is 0.5 and positions 0, 0.5 and 1 mean
        // counts 1, 2 and 3.
        if (step == SLIDER_MAX_VALUE)
        {
            slider.enabled = false;
            slider.value = SLIDER_MAX_VALUE;
        }
        else
        {
            slider.enabled = true;
            slider.numberOfSteps = step;
            addValue = 1.0f / (step - 1);
            slider.value = 0;
        }
    }

    public override void OnDecideButton()
    {
        if (!IsShowing) { return; }
        // ProcessIncrement blocks repeated taps while the request is running.
        if (isProcess) { return; }
        ProcessIncrement();

        Action<ServerAccess, AppData> onLoad = delegate (ServerAccess _, AppData response)
        {
            Hide();

            // The server's action data is handed to ConvertItemManager. If it reports a converted
            // item, the message names the before and after items with their quantities; otherwise
            // the plain exchange message is used.
            ConvertItemManager.Instance.SetData(response["action"]);

            var messageConvert = string.Empty;
            var convertItemData = ConvertItemManager.Instance.GetFirstItemData();
            if (convertItemData != null)
            {
                var beforeItemText = convertItemData.BeforeItem.itemName + string.Format(MST_MESSAGE.EXCHANGE.CONVERT_ITEM_COUNT, convertItemData.BeforeItem.itemQuantity);
                var afterItemText = convertItemData.AfterItem.itemName + string.Format(MST_MESSAGE.EXCHANGE.CONVERT_ITEM_COUNT, convertItemData.AfterItem.itemQuantity);
                messageConvert = string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_DIRECT_CONVERT, beforeItemText, afterItemText);
            }
            else
            {
                messageConvert = MST_MESSAGE.EXCHANGE.EXCHANGE_DIRECT;
            }

            DialogManager.Show<ButtonStandardDialogController>()
            .SetMessage(messageConvert)
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE);

            if (decideAction != null)
            {
                // Passes the chosen count to the caller. The item row uses it to add to its
                // exchange count.
                decideAction(new object[] { count });
            }
        };

        // The request carries the exchange id and the chosen count.
        IDictionary<object, object> requestData = new Dictionary<object, object>();
        requestData.Add("id", exchangeItemData.ExchangeId);
        requestData.Add("count", count);
        ApiAccess apiAccess = new ApiAccess("event/minigame/mofu/exchange/result", requestData, onLoad);
        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// 右矢印押下時.
    /// </summary>
    public void OnArrowRight()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT, null);
        // Moves the slider by exactly one count step; the count itself is recomputed in
        // ChangeSliderValue.
        slider.value += addValue;
    }

    /// <summary>
    /// 左矢印押下時.
    /// </summary>
    public void OnArrowLeft()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT, null);
        slider.value -= addValue;
    }

    public void ChangeSliderValue()
    {
        // Position divided by step size, rounded to 3 decimals before taking the ceiling, plus
        // one. The rounding stops float error from adding a step: 0.5000001 / 0.5 is 1.0000002,
        // which rounds to 1 and gives count 2 instead of 3.
        count = Mathf.CeilToInt((float)Math.Round(slider.value / addValue, 3)) + 1;
        if (count > maxCount)
        {
            count = maxCount;
        }
        UtilComponent.SetLabel(exchangeItemCountLabel, AddUnit(count));
        UtilComponent.SetLabel(needItemAfterLabel, AddUnit(useHaveCount - needCount * count));
        // Count 1 is checked before maxCount, so at the low end the left arrow is greyed and the
        // right stays live.
        if (count == 1)
        {
            SetButtonActive(leftButton, false);
            SetButtonActive(rightButton, true);
        }
        else if (count == maxCount)
        {
            SetButtonActive(leftButton, true);
            SetButtonActive(rightButton, false);
        }
        else
        {
            SetButtonActive(leftButton, true);
            SetButtonActive(rightButton, true);
        }
    }

    /// <summary>
    /// Active means a pink sprite and an enabled collider. Inactive means a grey sprite and a
    /// disabled collider so taps do nothing. Without a BoxCollider, only the sprite changes.
    /// </summary>
    private void SetButtonActive(UISprite sprite, bool isActive)
    {
        if (isActive)
        {
            UtilComponent.SetSprite(sprite, "btn_corner_pink");
        }
        else
        {
            UtilComponent.SetSprite(sprite, "btn_corner_gray");
        }
        var collider = sprite.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = isActive;
        }
    }
}
