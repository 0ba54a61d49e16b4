/*
 * Shows a gacha bonus list. Prep hides the scroll panel and clears old entries. On appear, it
 * loads one gift view for each ItemApiData under "bonus_data", then a coroutine lays out the
 * table, shows the panel and resets the scroll. Only after that does it run the base appear step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaBonusModalController : ModalController
{
    public GameObject bonusParent;
    public UITable bonusTable;
    public UIScrollView scrollView;

    protected override void ViewActionPrep()
    {
        // Alpha 0 keeps entries out of sight while they are created and laid out.
        scrollView.GetComponent<UIPanel>().alpha = 0;
        scrollView.verticalScrollBar.alpha = 0;
        scrollView.ResetPosition();

        UtilComponent.DestroyChildren(bonusParent);

        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        if (modalDispOpt.option.ContainsKey("bonus_data"))
        {
            List<ItemApiData> data = (List<ItemApiData>)modalDispOpt.option["bonus_data"];

            foreach (var item in data)
            {
                // Each view is named itemType_itemId.
                var giftView = PrefabBehaviour.Load<MailGiftDataView>(PREFAB_PATH.PARTS.MAIL.MAIL_GIFT_VIEW, bonusParent.transform, item.itemType + "_" + item.itemId);
                giftView.SetItemLabel(item);
                giftView.ViewWillApper();
            }
        }
        // The base appear step is deferred to the end of the coroutine.
        StartCoroutine(WaitMoldingTime());
    }

    IEnumerator WaitMoldingTime()
    {
        // The 0.3-second wait and the single-frame yields let each layout step apply before the
        // next one depends on it.
        yield return new WaitForSeconds(0.3f);
        bonusTable.Reposition();
        yield return null;
        ShowList();
        yield return null;
        scrollView.ResetPosition();
        base.ViewActionWillApper();
    }

    public void ShowList()
    {
        scrollView.GetComponent<UIPanel>().alpha = 1;
        scrollView.verticalScrollBar.alpha = 1;
    }

    /// <summary>
    /// Hides the list first and then closes the modal.
    /// </summary>
    public void HideList()
    {
        scrollView.GetComponent<UIPanel>().alpha = 0;
        scrollView.verticalScrollBar.alpha = 0;
        HideModal(null, false);
    }
}
