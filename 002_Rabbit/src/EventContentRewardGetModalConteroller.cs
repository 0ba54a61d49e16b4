/*
 * Shows the reward item from an EventContentRewardGetModalDisplayOption. If the option is some
 * other type, preparation still finishes but nothing is set.
 */
using UnityEngine;

public class EventContentRewardGetModalConteroller : ModalController
{

	public ItemInfoDataView itemInfoDataView;


    protected override void ViewActionPrep()
    {
        var dispOption = modalDispOpt  as EventContentRewardGetModalDisplayOption;

        // ViewPreped must be called on both paths so the modal flow continues.
        if (dispOption == null)
        {
            ViewPreped();
            return;
        }

        itemInfoDataView.SetItemLabel(dispOption.itemData);
        ViewPreped();

    }
}
