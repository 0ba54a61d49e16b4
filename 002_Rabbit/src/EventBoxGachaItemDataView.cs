/*
 * Renders one entry of a box gacha's contents. It shows the rarity marker, the item label, and the
 * name and description for the item's rank. It also shows how much of the stock has been drawn, as
 * text, as a gauge and as a stamp once none remain. The user-data overload first stretches the
 * background sprites to the given width, then hands off to the master-data overload with the
 * stored draw count.
 */
using UnityEngine;

using DG.Tweening;

public class EventBoxGachaItemDataView : ItemInfoDataView
{
    [SerializeField]
    private GameObject[] rareDisplays;
    [SerializeField, DisplayName("名称")]
    UILabel[] nameLabels;
    [SerializeField, DisplayName("説明")]
    private UILabel[] descLabels;

    [SerializeField, DisplayName("獲得数")]
    private UILabel getLabel;
    [SerializeField, DisplayName("獲得ゲージ")]
    private UISlider getGauge;
    [SerializeField, DisplayName("獲得スタンプ")]
    private GameObject getStamp;

    [SerializeField, DisplayName("限定バッジ")]
    GameObject limitedBadge;
    [SerializeField, DisplayName("限定バッジ文言 (限)")]
    UILabel limitedLabel;

    [SerializeField, DisplayName("画面左右端のマージンの値")]
    private int marginWidth;
    [SerializeField]
    private UISprite[] backSprites;
    [SerializeField]
    bool isAdjust = true;

    MstEventBoxGachaItemData mstItemData;
    
    public void SetData(UserEventBoxGachaItemData userData, int width)
    {
        MstEventBoxGachaItemData mstData = userData.mstData;

        for (int i = 0; i < backSprites.Length; ++i)
        {
            backSprites[i].width = width;
        }

        SetData(mstData, userData.drawCount);
    }

    public void SetData(MstEventBoxGachaItemData mstData, int drawCount = 0)
    {
        mstItemData = mstData;
        // Converted to a 0-based index so it can pick one element of rareDisplays, nameLabels and
        // descLabels.
        int rareRank = mstData.rareRank - 1;

        for (int i = 0; i < rareDisplays.Length; ++i)
        {
            UtilComponent.SetActive(rareDisplays[i], (i == rareRank));
        }

        SetItemLabel((APP_DEFINE.DROP_TYPE)mstData.itemType, mstData.itemId, mstData.itemQuantity, 0);

        UtilComponent.SetLabel(getLabel, string.Format("GET {0}/{1}", drawCount, mstData.stockCount));
        if (null != getGauge)
        {
            // The fraction drawn, e.g. 3 of 5 gives 0.6 alongside the label "GET 3/5".
            getGauge.value = ((float)drawCount) / ((float)mstData.stockCount);
        }
        int remine = mstData.stockCount - drawCount;
        // The stamp appears once draws reach or pass the stock.
        UtilComponent.SetActive(getStamp, (0 >= remine));

        UtilComponent.SetActive(limitedBadge, mstData.isLimited);
        UILabelExtension.SetLabel(limitedLabel, MST_MESSAGE.BOX_GACHA.LIMITED_BADGE);


        for (int i = 0; i < nameLabels.Length; ++i)
        {
            // Only the label at the rank's index is written; the others keep whatever they showed
            // before.
            if (i == rareRank)
            {
                if (string.IsNullOrEmpty(mstData.name))
                {
                    // Falls back to the name that SetItemLabel put in ItemName above, so this must
                    // run after that call.
                    UtilComponent.SetLabel(nameLabels[i], ItemName.text);
                }
                else
                {
                    UtilComponent.SetLabel(nameLabels[i], mstData.name);
                }
            }
        }

        for (int i = 0; i < descLabels.Length; ++i)
        {
            if (i == rareRank)
            {
                UtilComponent.SetLabel(descLabels[i], mstData.description);
            }
        }
    }
}
