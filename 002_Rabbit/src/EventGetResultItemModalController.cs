/*
 * Shows the reward item, title and text from an EventGetResultItemModalDisplayOption. The button
 * objects are hidden during prep and made active again in a callback passed to
 * CallbackWaitForSeconds with 0.5 when the view appears.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventGetResultItemModalController : ModalController
{

	public ItemInfoDataView itemInfoDataView;

	public UILabel lblRewardTitle;

	public UILabel lblRewardText;
	public UITable textTable;



	public List<BoxCollider> btnColliders;


	protected override void ViewActionPrep()
    {

        var dispOption = modalDispOpt as EventGetResultItemModalDisplayOption;
        if (dispOption == null)
        {
            ViewPreped();
            return;
        }
        itemInfoDataView.SetItemLabel(dispOption.eventRewardData);

        UtilComponent.SetLabel(lblRewardTitle, dispOption.eventRewardData.title);
        UtilComponent.SetLabel(lblRewardText, dispOption.eventRewardData.text);
        if (textTable != null)
        {
            // Sets the table to lay itself out again, because the title and text just changed its
            // content.
            textTable.repositionNow = true;
        }

        // The buttons stay hidden until the delayed callback below turns them back on.
        for (int i = 0; i < btnColliders.Count; ++i)
        {
            var bcol = btnColliders[i];
            UtilComponent.SetActive(bcol.gameObject, false);
        }

        ViewPreped();

    }

    protected override void ViewActionWillApper()
    {
        CallbackWaitForSeconds(()=>
            {
                for (int i = 0; i < btnColliders.Count; ++i)
                {
                    var bcol = btnColliders[i];
                    UtilComponent.SetActive(bcol.gameObject, true);
                }
            },
            .5f);

        // The base call does not wait for the delayed callback.
        base.ViewActionWillApper();
    }
}
