/*
 * Shows an item gained from an event mission, with a normal or special clear background chosen by
 * the option's isSpecial flag. If the display option is not an
 * EventMissionGetItemModalDisplayOption, it skips setup and only calls ViewPreped.
 */
using UnityEngine;

public class EventMissionGetItemModalController : ModalController {
    public ItemInfoDataView itemInfoDataView;
    public GameObject objNomalClearBg;
    public GameObject objSpecialClearBg;

    protected override void ViewActionPrep() {
        var opt = modalDispOpt as EventMissionGetItemModalDisplayOption;

        if (opt == null) {
            ViewPreped();

            return;
        }

        UtilComponent.SetActive(objNomalClearBg, !opt.isSpecial);
        UtilComponent.SetActive(objSpecialClearBg, opt.isSpecial);
        itemInfoDataView.SetItemLabel(opt.itemData);

        ViewPreped();
    }
}
