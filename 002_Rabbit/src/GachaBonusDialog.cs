/*
 * Shows a gacha group's bonus items together with a banner chosen by the group's status and id.
 * The flow matches the additional item dialog: prep hides and clears the list, appear builds one
 * mail gift view per item, and a coroutine lays out the table, shows it and then runs the base
 * appear step. SetData must supply the group data before prep, because prep uses it to load the
 * banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection; // MemberInfo

public class GachaBonusDialog : BaseDialogController {

	[SerializeField]
	private GameObject bonusParent;

	[SerializeField]
	private UITable bonusTable;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	protected UILabel lblNotice;
	
	[SerializeField]
	private GameImageView bannerImage;

	//--- Data ---
	protected MstGachaGroupData mstGachaGroupData;
	private List<ItemApiData> bonusData = new List<ItemApiData>();

	public override string Path { get { return "Prefabs/Dialog/Gacha/GachaBonusDialog"; } }

	public override DialogController SetData (params object[] args)
	{
		// Each as cast gives null when its argument has a different type. This field replaces the
		// empty list assigned at declaration.
		bonusData = args [0] as List<ItemApiData>;

		mstGachaGroupData = args [1] as MstGachaGroupData;

		return this;
	}

	protected override void ViewActionPrep ()
	{
		UtilComponent.SetLabel (lblNotice, MST_MESSAGE.GACHA.GACHA_BONUS_NOTICE);

		// The list stays invisible until WaitMoldingTime has laid out the rows.
		scrollView.GetComponent<UIPanel> ().alpha = 0.0f;
		scrollView.verticalScrollBar.alpha = 0.0f;
		scrollView.ResetPosition ();

		// ボーナスリストをクリア
		UtilComponent.DestroyChildren (bonusParent);
		
		// サーバーから受け取ったステータスと:ガチヤグループIDで画像を識別し、表示する。
		bannerImage.LoadGachaBonusBannerImage(mstGachaGroupData.status, mstGachaGroupData.gachaGroupId);

		ViewPreped ();
	}

	protected override void ViewActionWillApper()
	{
		// ボーナスのアイテムを表示
		if( bonusData != null){
			// When bonusData is null, no rows are made, but the layout coroutine still runs.
			foreach (ItemApiData itemApi in bonusData) {
				// Each row object is named from item type and item id, e.g. "3_1001".
				MailGiftDataView mailGiftData = PrefabBehaviour.Load<MailGiftDataView> (PREFAB_PATH.PARTS.MAIL.MAIL_GIFT_VIEW, bonusParent.transform, string.Format("{0}_{1}", itemApi.itemType, itemApi.itemId));
				mailGiftData.SetItemLabel (itemApi);
				mailGiftData.ViewWillApper (null);
			}
		}

		// The base ViewActionWillApper is deferred to the end of this coroutine.
		StartCoroutine (WaitMoldingTime ());
	}

	private IEnumerator WaitMoldingTime()
	{
		// 子クラスの初期化を挟むためwait
		yield return new WaitForSeconds (0.3f);

		// Layout waits 0.3 seconds, and then one frame between each step.
		bonusTable.Reposition ();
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
