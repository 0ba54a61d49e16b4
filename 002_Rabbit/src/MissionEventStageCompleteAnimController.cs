/*
 * Plays a stage complete animation with an item label. The header and footer are hidden while it
 * plays. At the end it runs the callback, clears isAction, deactivates itself and shows the header
 * and footer again.
 */
using UnityEngine;
using System;

public class MissionEventStageCompleteAnimController : ContentsBehaviour
{
	public Animator mainAnimator;
	public ItemInfoDataView itemInfoDataView;
	public bool isAction = false;

	/******************** private, protected ********************/

	/************************************************************/

	protected Action endAction = null;
	public void Init(ItemApiData itemData = null, Action endAction = null)
	{
		isAction = true;
		this.endAction = endAction;

		AppMgrs.scene.HideHeaderFooter();

		// The item label is set only when a view is assigned; the item data may be null.
		if (itemInfoDataView != null) itemInfoDataView.SetItemLabel(itemData);
		mainAnimator.SetTrigger("StartAnim");
	}
	public void OnEndAnimation()
	{
		if (endAction != null) endAction();
		isAction = false;
		UtilComponent.SetActive(gameObject, false);
		AppMgrs.scene.ApearHeaderFooter();
	}
}
