/*
 * Confirms an exchange of held event items for a reward. It reads the reward data and the count
 * already exchanged from the option dictionary, and builds one view per needed event item to show
 * holdings after the exchange. It maps slider steps to exchange counts from 0 to n. Moving the
 * slider updates the reward quantity, the per-item labels and the done button. OnDone sends the
 * exchange request, and on success a message modal is shown and the exchange callback receives the
 * reward data and the chosen count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using static APP_DEFINE;

public class EventExchangeCheckModalController : ModalController {

    private const int SLIDER_MAX_VALUE = 1;      // 最大値

    public ItemInfoDataView exchangeItemDataView;   // 贈呈する報酬
    public UISlider slider;                         // スライダー
    public UIGrid gridUseItem;                      // 使用アイテム
    public UIScrollView scrollView;                 // スクロールビュー
    public BoxCollider doButtonCollider;
    public GameObject objShadow;

    MstEventExchangeItemData exchangeItemData = null;

    /// <summary>
    /// maxExchangeCount comes from CalculatingFormula.ExchangeCount and caps the slider. addValue
    /// is the slider fraction for one exchange, and count is the current number of exchanges. count
    /// starts at 1 to match the starting slider value.
    /// </summary>
    int maxExchangeCount = 0;                                               // 交換回数
    float addValue = 0;                                                     // 計算用
    int count = 1;                                                        // 交換スライダーのカウント用

    /// <summary>
    /// Keyed by needed item id, so every label can be refreshed when count changes.
    /// </summary>
    IDictionary<int, EventExchangeUserItemDataView> userItemDataViewDict = new Dictionary<int, EventExchangeUserItemDataView>();


    public EventExchangeCheckModalDisplayOption exchangeCheckModalDispOpt
    {
        get { return prefabDispOpt as EventExchangeCheckModalDisplayOption; }
    }

    protected override void ViewActionPrep()
    {

        // Both option entries must be present, and "exchangeCount" must be a boxed int, or the
        // unboxing cast throws.
        exchangeItemData = (MstEventExchangeItemData)modalDispOpt.option["itemData"];
        int exchangeCount = (int)modalDispOpt.option["exchangeCount"];

        exchangeItemDataView.SetItemLabel((DROP_TYPE)exchangeItemData.getItemType, exchangeItemData.getItemId, exchangeItemData.getItemCount, exchangeItemData.getItemCount);

        // Only EVENT_ITEM requirements get a view. Add throws if the same item id comes up twice.
        foreach (var useItemData in exchangeItemData.needItemData[APP_DEFINE.DROP_TYPE.EVENT_ITEM].Values)
        {
            var exchangeUserItemDataView = PrefabBehaviour.Load<EventExchangeUserItemDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_CHECK_EXCHANGE_ITEM_DATA_VIEW, gridUseItem.transform);
            var userItemData = Cache.user.eventItemHaving[useItemData.itemId];

            userItemDataViewDict.Add(userItemData.itemId, exchangeUserItemDataView);
            exchangeUserItemDataView.InitUserItem(Cache.mst.eventItem[userItemData.itemId], userItemData);
            // count is still 1 here, so the labels first show the state after one exchange.
            exchangeUserItemDataView.SetAfterCountLabel(exchangeItemData, count);
            exchangeUserItemDataView.ViewWillApper();
        }

        // The grid is repositioned before the scroll view is reset, so the reset uses the new
        // children's layout.
        gridUseItem.Reposition();
        scrollView.ResetPosition();
        maxExchangeCount = CalculatingFormula.ExchangeCount(exchangeItemData);     // スライダーのstep値を取得する
        InitSlider(exchangeCount);

        ViewPreped();
    }

    public void OnDone()
    {
        if (isProcess) { return; }

        ProcessIncrement();

        ApiExchange();
    }

    /// <summary>
    /// n is the number of exchanges still allowed. With no limit (0 or less), it is the computed
    /// maximum. Otherwise it is the limit minus the count already done, capped at the computed
    /// maximum. Example: limit 10, done 7, computed 5 gives n = 3, which means 4 steps (0..3),
    /// addValue ≈ 0.333, and the slider starting at one exchange.
    /// </summary>
    void InitSlider(int exchangeCount)
    {
        int n = 0;

        if (exchangeItemData.maxExchangeCount <= 0)
        {
            n = maxExchangeCount;
        }
        else
        {
            n = exchangeItemData.maxExchangeCount - exchangeCount;
        }

        if (maxExchangeCount <= n)
        {
            n = maxExchangeCount;
        }

        // One step more than n, so zero exchanges is a valid position.
        slider.numberOfSteps = (n + 1);
        addValue = (1.0f / n);
        slider.value = addValue;

    }

    /***************************************************
     * 右矢印を押した場合の挙動
     **************************************************/
    public void OnArrowRight()
    {
        AppMgrs.audio.PlaySe(SE_ID.SELECT);
        // Each arrow moves the slider by exactly one exchange.
        slider.value += addValue;
    }

    /***************************************************
     * 左矢印を押した場合の挙動
     **************************************************/
    public void OnArrowLeft()
    {
        AppMgrs.audio.PlaySe(SE_ID.SELECT);
        slider.value -= addValue;
    }


    /***************************************************
     * スライダーを動かした時に画像も変化させる
     **************************************************/
    public void ChangeSliderValue()
    {
        // Rounding to 3 decimals before the ceiling absorbs float error. For example, 0.6666667 /
        // 0.3333333 = 2.0000001 becomes 2.000 and gives 2, not 3.
        count = UnityEngine.Mathf.CeilToInt((float)Math.Round(slider.value / addValue, 3));
        exchangeItemDataView.SetItemQuanitity((DROP_TYPE)exchangeItemData.getItemType, count * exchangeItemData.getItemCount);

        foreach (var itemDataView in userItemDataViewDict.Values)
        {
            itemDataView.SetAfterCountLabel(exchangeItemData, count);
        }

        // At zero exchanges the done button stops taking taps and the shadow covers it.
        UtilComponent.SetBoxCollider(doButtonCollider, count != 0);
        UtilComponent.SetActive(objShadow, count == 0);
    }


    /***************************************************
    * API
    * イベント交換所 所持イベントアイテムを使って指定イベントアイテムを交換する               
    * event/exchange/result/index
    * レスポンスデータは無し
    **************************************************/
    private void ApiExchange()
    {
        // The request sends the current slider count, so it matches the quantity shown at the
        // moment of the tap.
        IDictionary<object, object> param = new Dictionary<object, object>();
        param.Add("event_id", exchangeItemData.eventId);        // イベントID
        param.Add("id", exchangeItemData.id);                   // 交換id
        param.Add("count", count);                              // 交換数

        ApiAccess access = new ApiAccess("event/exchange/result/index", param, ApiSuccessExchange);
        AppMgrs.access.AccessSet(access, ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// The success message is shown first, and then the callback from the prefab option gets the
    /// same reward data and count that were sent.
    /// </summary>
    private void ApiSuccessExchange(Access access, AppData resultData)
    {
        var dispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
        dispOpt.option["message"] = MESSAGE_DEFINE.MODAL.EVENT_EXCHANGE;
        AppMgrs.scene.ShowModal(dispOpt, false, true);

        exchangeCheckModalDispOpt.exchangeCallback(exchangeItemData, count);
    }
}
