/*
 * Shows one bingo gacha item with its chance as a percentage of maxRatio, with the precision set
 * by decimalValue.
 */
using UnityEngine;

#region EventGachaItemDataView
public class EventGachaItemDataView : BaseDataView
{
    public ItemInfoDataView itemInfoDataView;
    public UILabel lblRatio;
    public string strFormatRatio = "{0}%";
    public int decimalValue = 100;

    //////////////////////////
    /// public
    //////////////////////////

    public void InitGachaRatio(MstEventBingoGachaItemData gachaItemData, int maxRatio)
    {
        if(itemInfoDataView != null)
            itemInfoDataView.SetItemLabel(gachaItemData, 0);

        // Kept at least 1 so the division below never divides by zero.
        if(decimalValue <= 0)
            decimalValue = 1;

        // E.g. ratio 25, maxRatio 200 and decimalValue 100 give 25*100*100/200 = 1250, which
        // divided by 100 is 12.5%; a maxRatio of 0 shows 0.
        float convertRatio = maxRatio != 0 ? (float)(gachaItemData.ratio * 100 * decimalValue / maxRatio) / decimalValue : 0f;
        UtilComponent.SetLabel(lblRatio, string.Format(strFormatRatio, convertRatio));
    }
}
#endregion
