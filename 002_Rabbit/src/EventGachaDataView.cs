/*
 * A row showing one bingo gacha option: its cost item and quantity, plus how many of that item the
 * user holds. Pressing it reports the row to an optional callback.
 */
using System;
using UnityEngine;

public class EventGachaDataView : BaseDataView
{
    public ItemInfoDataView itemDataView;
    public UILabel lblItemUserHaving;

    public MstEventBingoGachaData gachaData { get; private set; }
    public Action<EventGachaDataView> pushCallback { get; private set; }
    public Action cancelCallback { get; private set; }

    public UserEventItemData userItemData { get; private set; }
    public int userHavingCount { get; private set; }

    public void InitGachaDataView(MstEventBingoGachaData gachaData, UserEventItemData userItemData, Action<EventGachaDataView> pushCallback = null, Action cancelCallback = null)
    {
        this.gachaData = gachaData;
        this.pushCallback = pushCallback;
        this.cancelCallback = cancelCallback;

        if (itemDataView != null)
        {
            itemDataView.SetItemLabel(gachaData.useType, gachaData.useItemId, gachaData.useItemQuantity);
        }

        // The count resets to 0 first, so a null userItemData shows zero through the unit format.
        userHavingCount = 0;
        this.userItemData = userItemData;
        if (this.userItemData != null)
        {
            userHavingCount = this.userItemData.itemCount;
            
        }
        if (lblItemUserHaving != null)
        {
            UtilComponent.SetLabel(lblItemUserHaving, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, userHavingCount));
        }
    }

    public void OnPushButton()
    {
        // Does nothing without a callback. Otherwise it passes this row so the handler can read
        // gachaData and userHavingCount.
        if(pushCallback != null)
        {
            pushCallback(this);
        }
    }
}
