/*
 * Shows the scout points gained and the new total, read as ints from "getSP" and "totalSP" and
 * formatted with one shared message template, before base.ViewActionPrep shows the modal.
 */
using UnityEngine;

public class ScoutPointGetModalController : ModalController {
	public UILabel lblTotalSP;
	public UILabel lblGetSP;

	private int getSP;
	private int totalSP;

	protected override void ViewActionPrep(){
		getSP = (int)(modalDispOpt.option ["getSP"]);
		totalSP = (int)(modalDispOpt.option ["totalSP"]);
		Init ();
		base.ViewActionPrep ();
	}

	private void Init(){
		UtilComponent.SetLabel (lblGetSP, string.Format (MESSAGE_DEFINE.SCOUT_CATALOG.SCOUT_PINK_SP, getSP));
		UtilComponent.SetLabel (lblTotalSP, string.Format (MESSAGE_DEFINE.SCOUT_CATALOG.SCOUT_PINK_SP, totalSP));
	}
}
