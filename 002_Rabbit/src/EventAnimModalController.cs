/*
 * Modal counterpart of the event animation dialog. Preparation reads the item data and an end
 * callback from an EventAnimModalDisplayOption, and the animator starts at Sequence 1. Animation
 * events step the sequence, and finishing hides the modal through the scene manager before firing
 * EndAnim and the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 演出モーダルを操作するコントローラ.
/// </summary>
public class EventAnimModalController : ModalController
{
	public ItemInfoDataView itemInfoDataView;

	private Action endCallback;

	private int sequence = 1;

	/// <summary>準備処理.</summary>
	protected override void ViewActionPrep()
	{
		// The as-cast yields null for any other option type, so this modal must be shown with an
		// EventAnimModalDisplayOption.
		var opt = this.modalDispOpt as EventAnimModalDisplayOption;
		this.endCallback = opt.endCallback;
		if (this.itemInfoDataView != null && opt.itemData != null)
		{
			this.itemInfoDataView.SetItemLabel(opt.itemData, 0);
		}
		this.ViewPreped();
	}



	/// <summary>表示開始直前.</summary>
	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();
		this.animatorModal.SetInteger("Sequence", this.sequence);
		this.animatorModal.SetTrigger("StartAnim");
	}

	/// <summary>アニメーションイベントの実行API.</summary>
	public void AnimEventFinishAnimation()
	{
		AppMgrs.scene.HideModal(this.modalDispOpt.IsSystemModal, null, false);
		this.animatorModal.SetTrigger("EndAnim");

		if (this.endCallback != null)
		{
			this.endCallback();
		}
	}

	/// <summary>パーツ置き換えの実行API.</summary>
	public void AnimEventNextSequence()
	{
		this.sequence++;
		this.animatorModal.SetInteger("Sequence", this.sequence);
	}
}
