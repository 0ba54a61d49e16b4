/*
 * Shows a single notice in a modal. SetData takes the notice data and list type.
 * ViewActionWillApper loads a notice view into infoParent and starts a coroutine. It waits a
 * frame, lays out the table, reveals the scroll panel that ViewActionPrep hid, and only then runs
 * the base appear step. Close and back both run cancelAction and hide, but only once the dialog is
 * showing.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class InfoDialogController : BaseDialogController
{
	/// <summary>ダイアログ</summary>
	[Space]
	public GameObject infoParent;
	public UITable infoTable;
	public UIScrollView scrollView;
	[SerializeField]
	private UIPanel scrollPanel;

	private SysInfoData mInfoData;
	private APP_DEFINE.INFO.INFO_LIST_TYPE infoListType;
	private InfoDataView infoDataView;

	#region PopupDialog
	public override string Path
	{
		get { return "Prefabs/Dialog/InfoDialog"; }
	}

	public override DialogController SetData(params object[] args)
	{
		// Arguments are cast directly, so both must be present and of these types.
		mInfoData = (SysInfoData)args[0];
		infoListType = (APP_DEFINE.INFO.INFO_LIST_TYPE)args[1];
		return this;
	}

	public override void SetDepth(int value)
	{
		base.SetDepth(value);
		// Depth is passed on to the notice view only once it has been created.
		if (null != infoDataView) infoDataView.SetDepth(value);
	}

	protected override void ViewActionPrep ()
	{
		// The panel stays invisible until IeShowModalList has laid out the table.
		this.scrollPanel.alpha = 0f;
		this.scrollView.verticalScrollBar.alpha = 1f;
		this.scrollView.ResetPosition();
		ViewPreped();
	}

	protected override void ViewActionWillApper ()
	{
		
		//子リストを出現させた後に、親ダイアログを出現させる
		infoDataView = PrefabBehaviour.Load<InfoDataView>(PREFAB_PATH.PARTS.INFO.INFO_DATA_VIEW, this.infoParent.transform);
		if (null != this.infoParent.transform) infoDataView.gameObject.SetLayer (this.infoParent.transform.gameObject.layer);
		infoDataView.ViewWillApper();
		infoDataView.isModal = true;
		infoDataView.Init(this.mInfoData, false, false);
		StartCoroutine(IeShowModalList(base.ViewActionWillApper, this.scrollView, this.infoTable, 1));
		return;
	}

	#endregion

	#region Dialog animation.
	IEnumerator IeShowModalList(
		Action ViewActionWillApper,
		UIScrollView scrollView, UITable table, int waitFrame)
	{
		for (int i = 0; i < waitFrame; i++)
		{
			yield return null;
		}

		// The table is laid out only after waitFrame frames, and the scroll position is reset
		// after the panel becomes visible.
		table.Reposition();
		yield return null;

		this.scrollPanel.alpha = 1f;
		scrollView.ResetPosition();
		yield return null;
		ViewActionWillApper();
	}
	#endregion

	#region Dialog Button Event
	public override void OnCloseButton()
	{
		if (!this.IsShowing)
		{
			//出現アニメーション中は表示中と同じ扱いになるので、途中で消えるのを防止する
			return;
		}
		if (this.cancelAction != null)
		{
			this.cancelAction();
		}
		Hide();
	}

	public override void OnAndroidBackButton ()
	{
		// Back behaves exactly like the close button.
		OnCloseButton ();
	}
	#endregion
}
