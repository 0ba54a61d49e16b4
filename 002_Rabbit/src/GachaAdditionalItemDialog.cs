/*
 * Lists the extra items granted with a gacha, one mail gift view per item, inside a scroll view.
 * Prep hides the list by setting alpha to zero, clears old rows and sets the title and notice.
 * When the view appears, the rows are created, and a coroutine lays out the table before showing
 * the list. The base appear step is held back until that layout is finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection; // MemberInfo

public class GachaAdditionalItemDialog : BaseDialogController {

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UITable itemTable;

	[SerializeField]
	private UILabel title;

	//--- Data ---
	private List<ItemApiData> bonusData;

	public override string Path { get { return "Prefabs/Dialog/Gacha/GachaAdditionalItemDialog"; } }

	public override DialogController SetData (params object[] args)
	{
		// The as cast gives null when argument 0 is not an ItemApiData list.
		bonusData = args [0] as List<ItemApiData>;

		return this;
	}

	protected override void ViewActionPrep ()
	{
		// The list stays invisible until WaitMoldingTime has laid out the rows.
		scrollView.GetComponent<UIPanel> ().alpha = 0.0f;
		scrollView.verticalScrollBar.alpha = 0.0f;
		scrollView.ResetPosition ();

		// ボーナスリストをクリア
		UtilComponent.DestroyChildren (itemTable.gameObject);

		UtilComponent.SetLabel (this.title, MST_MESSAGE.GACHA.GACHA_ADDITIONAL_ITEM_MODAL_TITLE);
		UtilComponent.SetLabel (lblMessage, MST_MESSAGE.GACHA.GACHA_ADDITIONAL_ITEM_MODAL_NOTICE);

		ViewPreped ();
	}

	protected override void ViewActionWillApper()
	{
		foreach (ItemApiData itemApi in bonusData) {
			// Each row object is named from item type and item id, e.g. "3_1001".
			MailGiftDataView mailGiftData = PrefabBehaviour.Load<MailGiftDataView> (PREFAB_PATH.PARTS.MAIL.MAIL_GIFT_VIEW, itemTable.transform, string.Format("{0}_{1}", itemApi.itemType, itemApi.itemId));
			switch (itemApi.itemType) {
			// Hall avatars and avatar motions use the avatar label; every other drop type uses the
			// plain item label.
			case (int)APP_DEFINE.DROP_TYPE.HALL_AVATAR:
				mailGiftData.SetItemLabelForAvatar (itemApi);
				break;
			case (int)APP_DEFINE.DROP_TYPE.AVATAR_MOTION:
				mailGiftData.SetItemLabelForAvatar (itemApi);
				break;
			default:
				mailGiftData.SetItemLabel (itemApi);
				break;
			}
			mailGiftData.ViewWillApper (null);
		}

		// The base ViewActionWillApper is not called here; the coroutine calls it at its end.
		StartCoroutine (WaitMoldingTime ());
	}

	private IEnumerator WaitMoldingTime()
	{
		// 子クラスの初期化を挟むためwait
		yield return new WaitForSeconds (0.3f);

		// The table is repositioned only after the 0.3 second wait, and each later step waits one
		// more frame.
		itemTable.Reposition ();
		yield return null;

		ShowList ();
		yield return null;

		scrollView.ResetPosition ();

		// 親クラスダイアログ初期化
		base.ViewActionWillApper ();
	}

	public void ShowList(){
		scrollView.GetComponent<UIPanel> ().alpha = 1.0f;
		scrollView.verticalScrollBar.alpha = 1.0f;
	}

	/// <summary>
	/// Hides the list first, then the dialog.
	/// </summary>
	public void HideList(){
		scrollView.GetComponent<UIPanel> ().alpha = 0.0f;
		scrollView.verticalScrollBar.alpha = 0.0f;
		Hide ();
	}

	//×ボタン
	public override void OnCloseButton(){
		// Ignored unless showing; otherwise the cancel action runs before the dialog hides.
		if (!IsShowing) return;
		if (cancelAction != null)
		{
			cancelAction();
		}
		Hide();
	}

	// 親クラスの実行を行わない
	public override void OnAndroidBackButton()
	{
		OnCloseButton();
	}
}
