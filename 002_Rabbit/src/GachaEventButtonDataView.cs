/*
 * Draws the event gacha button. A single gacha shows the event panel with one-pull and ten-pull
 * costs; otherwise the normal button is shown. Both cases then apply the orange textures, the
 * arrow sprite, the discount info and the band. EventSaleInfo compares how often the one-pull and
 * multi-pull have been used with the sale counts in the data, and shows the matching discount
 * panel.
 */
using UnityEngine;

public class GachaEventButtonDataView : GachaBaseButtonDataView
{
    public GameObject eventOne;
    public UIGrid infoGrid;
    [Header("evnet one")]
    public ItemDataComponent ev1ItemDataComponent;
    public ItemDataComponent ev10ItemDataComponent;
    public ItemDataComponent buttonItemDataComponent;

    [Header("event discount info")]
    public GameObject objEventDiscountInfoOneOne;
    public GameObject objEventDiscountInfoOneMulti;
    public GameObject objEventDiscountInfoMulti;
    public UILabel lblEventDiscountInfoOneOneEffective;
    public UILabel lblEventDiscountInfoOneOneCount;
    public UILabel lblEventDiscountInfoOneOneQuantity;
    public UILabel lblEventDiscountInfoOneMultiEffective;
    public UILabel lblEventDiscountInfoOneMultiCount;
    public UILabel lblEventDiscountInfoOneMultiQuantity;
    public UILabel lblEventDiscountInfoMultiOneEffective;
    public UILabel lblEventDiscountInfoMultiOneCount;
    public UILabel lblEventDiscountInfoMultiOneQuantity;
    public UILabel lblEventDiscountInfoMultiMultiEffective;
    public UILabel lblEventDiscountInfoMultiMultiCount;
    public UILabel lblEventDiscountInfoMultiMultiQuantity;

    protected override void CreateGachaButton(BaseGachaData data, APP_DEFINE.GACHA.GACHA_STATUS status)
    {
        if (isSingleGacha)
        {
            UtilComponent.SetActive(this.eventOne, true);
            // The collider is shifted 150 to the right when the event panel is shown, and centred
            // again for the normal button.
            this.buttonCollider.center = new Vector3(150f, 0, 0);
            var baseGachaData = gachaData.baseGachaData;
            ev1ItemDataComponent.quantityFormat = MST_MESSAGE.GACHA.EVENT_ONE_TXT;
            // Costs come from baseGachaData: coin for the one-pull entry and the button, and
            // multipleCoin for the ten-pull entry, each written with its own quantity format.
            ev1ItemDataComponent.SetItemData(baseGachaData.dropType, baseGachaData.itemId, baseGachaData.coin);
            ev10ItemDataComponent.SetGachaData(baseGachaData);
            ev10ItemDataComponent.quantityFormat = MST_MESSAGE.GACHA.EVENT_TEN_TXT;
            ev10ItemDataComponent.SetItemData(baseGachaData.dropType, baseGachaData.itemId, baseGachaData.multipleCoin);
            buttonItemDataComponent.SetItemData(baseGachaData.dropType, baseGachaData.itemId, baseGachaData.coin);
            // An entry is shown only when its cost is zero or more, so a negative value hides that
            // pull option. The grid is repositioned afterwards to close the gap.
            UtilComponent.SetActive(ev1ItemDataComponent, (baseGachaData.coin >= 0));
            UtilComponent.SetActive(ev10ItemDataComponent, (baseGachaData.multipleCoin >= 0));
            infoGrid.Reposition();
        }
        else
        {
            this.normalButton.SetActive(true);
            this.buttonCollider.center = Vector3.zero;
        }
        UtilComponent.SetActive(btnIcon, false);
        UtilComponent.SetTexture(btnBack, matBackOrange);
        UtilComponent.SetTexture(btnDent, matDentOrange);
        UtilComponent.SetSprite(btnIcon, string.Empty);
        UtilComponent.SetSprite(lblArrow, "gacha_arrow2_2");
        EventSaleInfo(data);
        SetBand(data.bandType);

        // The execute label uses size 18 when SetBand left the band visible and 24 otherwise, so
        // this check must come after SetBand.
        if (btnBand.gameObject.activeSelf) {
            lblGacheExcute.fontSize = 18;
        } else {
            lblGacheExcute.fontSize = 24;
        }

        UtilComponent.SetLabel(lblGacheExcute, MST_MESSAGE.GACHA.EVENT_GACHA_EXECUTE);
    }

    /// <summary>
    /// The first matching branch wins, so at most one discount panel is activated. Example: with
    /// firstSaleCount 1 and multipleSaleCount 1, usage counts of 0 and 0 show the combined panel.
    /// Once onceCount reaches 1, only the multi panel remains. When both sale counts are reached,
    /// no panel is activated here.
    /// </summary>
    void EventSaleInfo(BaseGachaData data) {
        if (gachaData.onceCount < data.firstSaleCount &&
            gachaData.multipleCount < data.multipleSaleCount) {
                UtilComponent.SetActive(objEventDiscountInfoMulti, true);
                UtilComponent.SetLabel(lblEventDiscountInfoMultiOneCount, string.Format(MST_MESSAGE.GACHA.DISCOUNT_GACHA_COUNT, 1));
                UtilComponent.SetLabel(lblEventDiscountInfoMultiOneQuantity, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, data.firstSaleCoin));
                // The single side's count is fixed at 1, while the multi side formats
                // data.multipleCount with the same DISCOUNT_GACHA_COUNT message.
                UtilComponent.SetLabel(lblEventDiscountInfoMultiMultiCount, string.Format(MST_MESSAGE.GACHA.DISCOUNT_GACHA_COUNT, data.multipleCount));
                UtilComponent.SetLabel(lblEventDiscountInfoMultiMultiQuantity, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, data.multipleSaleCoin));
                // Each effective label is rewritten from the sale type, converted to
                // GACHA_SALE_TYPE, together with that side's sale count.
                RewriteEffectiveLabel(lblEventDiscountInfoMultiOneEffective, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(data.firstSaleType), data.firstSaleCount);
                RewriteEffectiveLabel(lblEventDiscountInfoMultiMultiEffective, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(data.multipleSaleType), data.multipleSaleCount);
        } else if(gachaData.onceCount < data.firstSaleCount) {
                UtilComponent.SetActive(objEventDiscountInfoOneOne, true);
                UtilComponent.SetLabel(lblEventDiscountInfoOneOneCount, string.Format(MST_MESSAGE.GACHA.DISCOUNT_GACHA_COUNT, 1));
                UtilComponent.SetLabel(lblEventDiscountInfoOneOneQuantity, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, data.firstSaleCoin));
                RewriteEffectiveLabel(lblEventDiscountInfoOneOneEffective, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(data.firstSaleType), data.firstSaleCount);
        } else if(gachaData.multipleCount < data.multipleSaleCount) {
                UtilComponent.SetActive(objEventDiscountInfoOneMulti, true);
                UtilComponent.SetLabel(lblEventDiscountInfoOneMultiCount, string.Format(MST_MESSAGE.GACHA.DISCOUNT_GACHA_COUNT, data.multipleCount));
                UtilComponent.SetLabel(lblEventDiscountInfoOneMultiQuantity, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, data.multipleSaleCoin));
                RewriteEffectiveLabel(lblEventDiscountInfoOneMultiEffective, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(data.multipleSaleType), data.multipleSaleCount);
        }
    }
}
