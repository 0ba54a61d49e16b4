/*
 * Shows the items received from mail as a scrollable list of gift views, built from the AppData
 * passed to SetData. ViewActionPrep clears old views and hides the scroll panel, and
 * ViewActionWillApper builds one view per entry. A coroutine then spreads table layout, the scroll
 * reset and the base show step over successive frames, so the list appears already positioned.
 */
using System;
using UnityEngine;
using System.Collections;

public class MailAllGetDialogController : BaseDialogController {

	/// <summary>
	/// 受け取ったアイテムのPrefabsを置くObject
	/// </summary>
	public GameObject giftParent;

	/// <summary>
	/// 受け取ったアイテムとViewをまとめるCollectionGrid
	/// </summary>
	public UITable giftTable;

	/// <summary>
	/// Scroll
	/// </summary>
	public UIScrollView scrollView;

	/// <summary>
	/// IOSの審査通過用バナーイメージ
	/// </summary>
	[SerializeField] GameImageView bannerImage;
	
	/// <summary>
	/// 受け取ったアイテムの情報
	/// </summary>
	private AppData msgList;

	/// <summary>
	/// Modalを開いたときにデータ更新するために使用します。
	/// </summary>
	private UIPanel scrollPanel;

	/// <summary>
	/// パス情報
	/// </summary>
	public override string Path {
		get {
			return "Prefabs/Dialog/Mail/MailAllGetDialog";
		}
	}

	//初期化（必要なデータはこの時点で受け取る）
	public override DialogController SetData(params object[] args){
		// Only the first argument is read, and it must be an AppData whose entries can be
		// enumerated one item each.
		msgList = (AppData)args [0];
		return this;
	}

	//表示される前に行う処理
	protected override void ViewActionPrep(){
		// Removes gift views left from an earlier showing, so entries are not added twice when the
		// dialog is reused.
		giftParent.DestroyChildren();

		//IOSの審査通過用バナーイメージの読み込み
		bannerImage.LoadImageTypeImage();

		scrollPanel = scrollView.GetComponent<UIPanel>();
		// The panel stays invisible until the coroutine has repositioned the table, so items are
		// not seen at their unsorted positions.
		scrollPanel.alpha = 0f;
		scrollView.verticalScrollBar.alpha = 1f;
		scrollView.ResetPosition();

		ViewPreped();
	}
	
	//表示される直後に行う処理
	protected override void ViewActionWillApper(){
		Transform thisTransform = giftParent.transform;

		// Messageからデータを取得
		foreach (AppData msg in msgList) {
			// Each entry gets its own view named type_id; for example, itemType 3 and itemId 10
			// give the name 3_10.
			ItemApiData itemApiData = new ItemApiData(msg);

			// giftParentにGiftを作成する
			MailGiftDataView mailGiftDataView = CreateGiftDataView(itemApiData, thisTransform, string.Format("{0}_{1}", itemApiData.itemType, itemApiData.itemId));
			mailGiftDataView.ViewWillApper(null);
		}
		
		// ScrollのModalを開くと表示が止まってしまうので、表示位置を整える処理
		StartCoroutine(
			this.IeShowModalList(
				() => base.ViewActionWillApper(),
				this.scrollView,
				this.giftTable)
				);
	}

	/// <summary>
	/// 1フレーム遅らせる事でModalを表示しても表示順がずれないようにする
	/// ViewWillApperは2重登録されたくないので明示的に処理を噛ませてる
	/// </summary>
	/// <returns>The show modal list.</returns>
	IEnumerator IeShowModalList(Action ViewActionWillApper, UIScrollView scrollView, UITable table) {
		// Each yield waits one frame: first so the new children exist before Reposition, then so
		// the layout settles before the scroll view is reset and shown.
		yield return null;

		// giftのTableを更新
		table.Reposition();
		
		yield return null;
		
		// TableにあわせてScrollViewの位置を更新
		scrollPanel.alpha = 1f;
		scrollView.ResetPosition();

		yield return null;
		// This calls the Action passed in, which runs the base show step; calling the override
		// instead would build every gift view a second time.
		ViewActionWillApper();
	}

	private MailGiftDataView CreateGiftDataView(ItemApiData itemApiData, Transform trParent, string prefabName) {

		//アイテムをgiftParentに作成する
		MailGiftDataView mailGiftDataView = PrefabBehaviour.Load<MailGiftDataView>(PREFAB_PATH.PARTS.MAIL.MAIL_GIFT_VIEW, trParent, prefabName);

		//アイテムの値を設定する
		mailGiftDataView.SetItemLabel(itemApiData);

		//移動先のボタン設定
		mailGiftDataView.SetMoveButton(itemApiData);

		return mailGiftDataView;
	}
}
