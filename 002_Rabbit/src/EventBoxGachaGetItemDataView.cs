/*
 * Shows one item won from the box gacha. SetData lights the rarity marker for the item's rank and,
 * for rank 3, the rainbow and diamond effects, then fills the item label; OnSkip fires the
 * animator's Skip trigger.
 */
using UnityEngine;

public class EventBoxGachaGetItemDataView : ItemInfoDataView
{
    [SerializeField]
    private GameObject[] rareDisplays;

    [SerializeField, DisplayName("あたり用虹色エフェクト")]
    GameObject rainbowLineEffect;
    [SerializeField, DisplayName("あたり用ダイヤエフェクト")]
    GameObject goldItemEffects;
    [SerializeField]
    Animator itemAnimator;

    MstEventBoxGachaItemData mstItemData;

    public void ViewActionWillApper()
    {
        base.ViewActionWillApper();
    }

    public void SetData(UserEventBoxGachaItemData userData)
    {
        MstEventBoxGachaItemData mstData = userData.mstData;
        // Results built from user data always pass a draw count of 0.
        SetData(mstData, 0);
    }

    public void SetData(MstEventBoxGachaItemData mstData, int drawCount = 0)
    {
        mstItemData = mstData;
        int rareRank = mstData.rareRank;
        UtilComponent.SetActive(rainbowLineEffect, (rareRank == 3));
        UtilComponent.SetActive(goldItemEffects, (rareRank == 3));

        for (int i = 0; i < rareDisplays.Length; ++i)
        {
            // Ranks are 1-based, so rank 1 lights element 0; a rank outside the array lights none.
            UtilComponent.SetActive(rareDisplays[i], (i == rareRank - 1));
        }

        SetItemLabel((APP_DEFINE.DROP_TYPE)mstData.itemType, mstData.itemId, mstData.itemQuantity, 0);
    }

    public void OnSkip()
    {
        itemAnimator.SetTrigger("Skip");
    }
}
