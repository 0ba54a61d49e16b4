/*
 * Debug menu for character data: each of its four handlers moves the scene to another debug panel,
 * namely ID image search, the icon list for episodes, the skill list and character delivery, by
 * passing a new display option to AppMgrs.scene.Next.
 */
using UnityEngine;

public class DebugCharaDataPanelController : PanelController {

	public void OnCharaPict()
	{
		PanelDisplayOption panelDisplayOption = new DebugIDCharaPictDisplayOption();
		AppMgrs.scene.Next(panelDisplayOption);
	}

	public void OnCharaEpi()
	{
		PanelDisplayOption panelDisplayOption = new DebugAllCharaIconViewDisplayOption();
		AppMgrs.scene.Next(panelDisplayOption);
	}

	public void OnCharaSkill()
	{
		PanelDisplayOption panelDisplayOption = new DebugSkillListPanelDisplayOption();
		AppMgrs.scene.Next(panelDisplayOption);
	}

	public void OnClickCharaDeliveryButton()
	{
		PanelDisplayOption panelDisplayOption = new DebugCharaDeliverPanelDisplayOption();
		AppMgrs.scene.Next(panelDisplayOption);
	}

}
