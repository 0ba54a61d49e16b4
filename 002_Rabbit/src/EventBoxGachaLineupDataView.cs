/*
 * Shows one step of a box gacha lineup: the step's box name, the first item flagged isReset among
 * that box's items with its stock count, and a background colour that alternates with the step
 * number.
 */
using UnityEngine;

public class EventBoxGachaLineupDataView : ItemInfoDataView {


    [SerializeField, DisplayName("BOX名称")]
    UILabel boxNameLabel;
    [SerializeField, DisplayName("アイテム個数")]
    UILabel itemCountLabel;

    [SerializeField] UISprite[] backSprites;
    [SerializeField] Color[] backColors;


    public void SetData(MstEventBoxGachaStepData mstData)
    {
        if (mstData == null) return;

        UtilComponent.SetLabel(boxNameLabel, mstData.name);

        var list = Cache.mst.GetEventBoxGachaItemList(mstData.eventBoxGachaDataId);
        foreach (var box in list)
        {
            if (box.isReset)
            {
                SetItemName((APP_DEFINE.DROP_TYPE)box.itemType, box.itemId);
                UtilComponent.SetLabel(itemCountLabel, "×" + box.stockCount);
                // The master name, when set, replaces the name that SetItemName just wrote.
                if (!string.IsNullOrEmpty(box.name)) UtilComponent.SetLabel(ItemName, box.name);
                break;
            }
        }


        // Odd steps use backColors[1] and even steps use backColors[0].
        int colorIndex = (mstData.stepNo % 2);

        foreach (var backSprite in backSprites)
        {
            backSprite.color = backColors[colorIndex];
        }
    }
}
