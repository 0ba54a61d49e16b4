/*
 * Fills a gacha discount banner's labels with the discount count, the unit quantity and the
 * effective text, and shows or hides the paid-only badge. When the entry is not on sale, it also
 * hides the sale display objects and moves and resizes the paid-only text.
 */
using UnityEngine;

public class DiscountInfoComponent : ContentsBehaviour
{
    public UILabel lblCount;
    public UILabel lblQuantity;
    public UILabel lblEffective;
    public GameObject objPaidOnly;
    public UILabel lblPaidOnly;
    public GameObject[] objSaleDisplayArray;

    public void SetDiscountInfo(int count, int quantity, string effective, bool isPaidOnly, bool isSale = true, bool isSetMaxGachaCount = true)
    {
        UtilComponent.SetLabel(this.lblCount, string.Format(MST_MESSAGE.GACHA.DISCOUNT_GACHA_COUNT, count));
        UtilComponent.SetLabel(this.lblQuantity, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, quantity));
        UtilComponent.SetLabel(this.lblEffective, effective);
        UtilComponent.SetLabel(this.lblPaidOnly, MST_MESSAGE.GACHA.TEXT_PAID_ONLY);

        // The effective label is shown only when text was passed, so null or an empty string hides
        // it.
        UtilComponent.SetActive(this.lblEffective, !string.IsNullOrEmpty(effective));
        UtilComponent.SetActive(this.objPaidOnly, isPaidOnly);

        if (!isSale) {
            // With no sale objects assigned, the method stops here, so the paid-only font size and
            // position keep their current values.
            if (objSaleDisplayArray == null)
            {
                return;
            }
            foreach (var obj in objSaleDisplayArray)
            {
                UtilComponent.SetActive(obj, false);
            }
            // When the max gacha count is shown, the paid-only badge sits 10 units higher and uses
            // size 22; otherwise it goes back to the origin at size 25.
            var height = (isSetMaxGachaCount) ? new Vector3(0, 10) : Vector3.zero;
            var fontSize = (isSetMaxGachaCount) ? 22 : 25;
            lblPaidOnly.fontSize = fontSize;
            objPaidOnly.transform.localPosition = height;
        }

    }
}
