/*
 * Lists every notice topic whose open window includes the current time, as banners in a scrolling
 * table. ViewActionWillApper creates one view per topic. WaitLoadImage then waits for every view
 * to report isView and starts IeShowModalList, which over the next frames lays out the table,
 * reveals the panel and runs the base appear step. One frame after starting it, WaitLoadImage
 * begins the show animation. infoDataList is refilled on each appear and is also used for depth
 * changes.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class InfoTopicDialogController : BaseDialogController
{
	/// <summary>ダイアログ</summary>
	[Space]
	public GameObject infoParent;
	public UITable infoTable;
	public UIScrollView scrollView;


	// ============================================================================
	// private

	private List<InfoDataView> infoDataList = new List<InfoDataView>();


	#region PopupDialog

	public override string Path
	{
		get { return "Prefabs/Dialog/InfoTopicDialog"; }
	}

	public override void SetDepth(int value)
	{
		base.SetDepth(value);
		foreach (InfoDataView infoDataView in this.infoDataList) infoDataView.SetDepth(value);
	}

	protected override void ViewActionPrep()
	{
		// Old banners are removed so each appearance starts from an empty parent.
		UtilComponent.DestroyChildren(this.infoParent);
		// Hidden until IeShowModalList has finished the layout.
		this.scrollView.GetComponent<UIPanel>().alpha = 0f;
		this.scrollView.verticalScrollBar.alpha = 1f;
		this.scrollView.ResetPosition();
		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		InfoDataView infoDataView;
		this.infoDataList.Clear();
		foreach (KeyValuePair<int, SysInfoData> pair in Cache.sysinfo.infoTopicData)
		{
			if (!AppDateTime.IsWithIn(pair.Value.openDate, pair.Value.closeDate)) continue;//公開日・公開終了日を超えていた場合表示しない

			var infoData = pair.Value;
			var parent = this.infoParent.transform;
			// Each view is named after its infoId.
			infoDataView = PrefabBehaviour.Load<InfoDataView>(PREFAB_PATH.PARTS.INFO.INFO_DATA_VIEW, parent, infoData.infoId.ToString());
			if (null != parent) infoDataView.gameObject.SetLayer(parent.gameObject.layer);
			infoDataView.ViewWillApper();
			infoDataView.isModal = false;
			infoDataView.Init(infoData, true, true, this.OnClickBanner, (_) =>
			{
				//子リストを出現させた後に、親ダイアログを出現させる
				DialogManager.Show<InfoDialogController>().SetData(infoData, infoData.infoType);
				return;
			});
			this.infoDataList.Add(infoDataView);
		}
		StartCoroutine(this.WaitLoadImage(() => StartCoroutine(this.IeShowModalList(base.ViewActionWillApper, this.scrollView, this.infoTable, 1))));
		return;
	}

	#endregion

	#region Dialog Animation

	private void OnClickBanner(SysInfoData infoData)
	{
		// A click is ignored while another process runs; the counter raised here is lowered only
		// when the click event's callback fires.
		if (IsProcess(false, true, true, true)) return;
		ProcessIncrement();
		SysInfoData.ClickEventBanner(infoData, () =>
		{
			this.ProcessDecrement();
			return;
		});
	}

	// ============================================================================

	IEnumerator IeShowModalList(Action ViewActionWillApper, UIScrollView scrollView, UITable table, int waitFrame)
	{
		for (int i = 0; i < waitFrame; i++)
			yield return null;

		table.Reposition();
		yield return null;

		scrollView.GetComponent<UIPanel>().alpha = 1f;
		scrollView.ResetPosition();
		yield return null;
		ViewActionWillApper();
	}

	// ==================================================

	/// <summary>全てのお知らせ情報の読み込み完了まで待機する</summary>
	/// <remarks>お知らせ情報が一つもなかった場合も完了として待機終了</remarks>
	IEnumerator WaitLoadImage(Action callback)
	{
		foreach (InfoDataView infoData in this.infoDataList)
		{
			// Each view is polled once per frame until its isView is set.
			while (!infoData.isView)
				yield return null;
		}
		callback();
		yield return null;

		// ポップアップダイアログの表示アニメを開始させる
		base.PlayShowAnimation();
	}

	#endregion

	#region Dialog Button Event

	/// <summary>
	/// Unlike InfoDialogController, close here is not blocked while the dialog is still appearing.
	/// </summary>
	public override void OnCloseButton()
	{
		if (this.cancelAction != null)
		{
			this.cancelAction();
		}
		Hide();
	}

	public override void OnAndroidBackButton()
	{
		OnCloseButton();
	}

	#endregion
}
