/*
 * Shows one day slot of a cycling login bonus. A null entry counts as Disabled, which shows the
 * empty placeholder and a "--" day label. Any other view type shows the item's image, quantity and
 * day, then sets the icon animator flags. GetAnimation sets active and first and turns on the
 * effect, Got sets active only, Next lights the next-day background, and None clears both flags.
 */
using UnityEngine;

public class CycleLoginBonusItemInfoDataView : ItemInfoDataView
{
    [SerializeField] UILabel dayLabel = null;
    [SerializeField] GameObject getItemObject = null;
    [SerializeField] GameObject noItemObject = null;
    [SerializeField] GameObject effectRoot = null;
    [SerializeField] GameObject nextBackGround = null;

    public void Init(CycleLoginBonusApiData itemData)
    {
        var viewType = itemData == null ? CycleLoginBonusApiData.ViewType.Disabled : itemData.viewType;
        var isViewItem = viewType != CycleLoginBonusApiData.ViewType.Disabled;
        getItemObject.SafeActive(isViewItem);
        noItemObject.SafeActive(!isViewItem);
        if (isViewItem)
        {
            SetItemImage(itemData.itemData.dropType, itemData.itemData.itemId);
            ItemQuantity.SetLabel(itemData.itemData.itemQuantity.ToString());
            dayLabel.SetLabel(string.Format(MST_MESSAGE.CYCLE_LOGIN_BONUS.LOGIN_DATE_UNIT, itemData.day));
        }
        else
        {
            dayLabel.SetLabel("--");
        }

        // Disabled has no case, so the animator flags, effect and next background keep whatever
        // state they already had.
        switch (viewType)
        {
            case CycleLoginBonusApiData.ViewType.GetAnimation:
                InitGetIconAnim(true, true);
                effectRoot.SafeActive(true);
                break;
            case CycleLoginBonusApiData.ViewType.None:
                InitGetIconAnim(false, false);
                break;
            case CycleLoginBonusApiData.ViewType.Next:
                nextBackGround.SafeActive(true);
                InitGetIconAnim(false, false);
                break;
            case CycleLoginBonusApiData.ViewType.Got:
                InitGetIconAnim(true, false);
                break;
        }
    }
}
