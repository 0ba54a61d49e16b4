/*
 * Plays a one-shot clear animation. Init stores the callbacks, hides the header and footer or
 * switches to full screen according to the serialized flags, fills the item label and fires the
 * start trigger. AnimEventMidAction and OnEndAnimation later run the stored callbacks;
 * OnEndAnimation also undoes the screen change and can deactivate the object.
 */
using UnityEngine;
using System;

public class EventClearAnimController : ContentsBehaviour
{

	public Animator mainAnimator;
	public ItemInfoDataView itemInfoDataView;
	/// <summary>
	/// True from Init until OnEndAnimation.
	/// </summary>
	public bool isAction;

	[SerializeField, DisplayName("全画面表示にするか")]
	bool isFullScreen;

	[SerializeField, DisplayName("ヘッダーフッターへの操作を無効にするか")]
	bool ignoreHideHeaderFooter;

	[SerializeField, DisplayName("アニメーショントリガー名 未入力の場合, StartAnimが呼ばれます")]
	string animStartTrigger;

	protected bool isHideHeaderFooter { get; private set;} 
	protected bool isActiveObject { get; private set; }



	protected System.Action midAction;

	protected System.Action endAction;

	public void Init(bool isHideHeaderFooter = false, 
		bool isActiveObject = true, 
		ItemApiData itemData = null, 
		System.Action midAction = null, 
		System.Action endAction = null)
	{
		this.isHideHeaderFooter = isHideHeaderFooter;
		this.isAction = true;
		this.endAction = endAction;
		this.midAction = midAction;
		this.isActiveObject = isActiveObject;

		if(!ignoreHideHeaderFooter)
		{
			// Full screen takes precedence over hiding the header and footer;
			// ignoreHideHeaderFooter skips both.
			if (isFullScreen) 
			{
				AppMgrs.scene.SetFullScreen (true);
			} 
			else if (this.isHideHeaderFooter) 
			{
				AppMgrs.scene.HideHeaderFooter (true, true);
			}
		}

		if(itemInfoDataView != null && itemData != null)
		{
			itemInfoDataView.SetItemLabel(itemData, 0);
		}
		if (string.IsNullOrEmpty (animStartTrigger)) {
			mainAnimator.SetTrigger ("StartAnim");
		
		} else {
			mainAnimator.SetTrigger (animStartTrigger);
			
		}
	}

	public void AnimEventMidAction()
	{
		if(null != midAction)
		{
			midAction();
		}
	}

	public void OffHeaderFooter()
	{
		AppMgrs.scene.HideHeaderFooter (true,true);
		// Recorded so OnEndAnimation shows the header and footer again.
		isHideHeaderFooter = true;
	}

	public void OnEndAnimation()
	{
		if(null != endAction)
		{
			endAction();
		}

		isAction = false;

		// Mirrors Init's choice so the screen returns to its earlier state.
		if(!ignoreHideHeaderFooter)
		{
			if (isFullScreen) 
			{
				AppMgrs.scene.SetFullScreen(false);
			} 
			else if (isHideHeaderFooter) 
			{
				AppMgrs.scene.ApearHeaderFooter(true, true);
			}
		}

		// The object is deactivated only when Init was called with isActiveObject false.
		if(!isActiveObject)
		{
			UtilComponent.SetActive (this.gameObject, false);
		}
	}

}
