/*
 * Shows the red, green and blue event items collected in a live result. For each color it finds
 * the event's item id, loads that item's icon and writes its count into "×{0}". The skill bonus
 * line is active only when the option's rate is above zero, and the optional table is laid out
 * again afterward.
 */
using UnityEngine;

public class EventLiveResultCollectModalController : ModalController
{

	public GameImageView imgViewRedIcon;
	public GameImageView imgViewGreenIcon;
	public GameImageView imgViewBlueIcon;
	public UILabel lblRedItemCount;
	public UILabel lblGreenItemCount;
	public UILabel lblBlueItemCount;
	public string formatItemCount = "×{0}";

	public GameObject objGetPtByEventSkillRoot;
	public UILabel lblGetPtByEventSkill;
    public UITable eventSkillTable;
	public string strFormatGetPtByEventSkill = "特効効果で獲得量{0}%アップ！";



    protected override void ViewActionPrep()
    {

        var dispOption = modalDispOpt as EventLiveResultCollectModalDisplayOption;
        if (dispOption == null)
        {
            ViewPreped();
            return;
        }

        int eventId = dispOption.eventId;
        // Each color maps to one event item id per event, and that id then indexes
        // Cache.mst.eventItem for the icon URL.
        var colectRedItemId = Cache.mst.GetEventItemIdFromColectData(eventId, OtoAttribute.ATTRIB.RED);
        var colectGreenItemId = Cache.mst.GetEventItemIdFromColectData(eventId, OtoAttribute.ATTRIB.GREEN);
        var colectBlueItemId = Cache.mst.GetEventItemIdFromColectData(eventId, OtoAttribute.ATTRIB.BLUE);

        imgViewRedIcon.LoadImageName(Cache.mst.eventItem[colectRedItemId].imageUrl);
        imgViewGreenIcon.LoadImageName(Cache.mst.eventItem[colectGreenItemId].imageUrl);
        imgViewBlueIcon.LoadImageName(Cache.mst.eventItem[colectBlueItemId].imageUrl);

        // Example: a red count of 12 shows as "×12".
        UtilComponent.SetLabel(lblRedItemCount, string.Format(formatItemCount, dispOption.getCountRed));
        UtilComponent.SetLabel(lblGreenItemCount, string.Format(formatItemCount, dispOption.getCountGreen));
        UtilComponent.SetLabel(lblBlueItemCount, string.Format(formatItemCount, dispOption.getCountBlue));

        UtilComponent.SetActive(objGetPtByEventSkillRoot, dispOption.isUsedEventSkill);
        // The text is filled in even when the root is inactive.
        UtilComponent.SetLabel(lblGetPtByEventSkill, string.Format(strFormatGetPtByEventSkill, dispOption.ptRateEventSkill));

        if (eventSkillTable != null)
        {
            // Repositioned after the labels change, so the layout matches the new text.
            eventSkillTable.Reposition();
        }

        ViewPreped();

    }
}
