/*
 * Shows an event reward with its title, switching to the convert view when conversion data and a
 * view both exist. The listed buttons are deactivated during preparation and come back half a
 * second after the dialog starts to appear, so taps made while it opens are ignored. The Android
 * back button acts as decide.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// イベント用獲得アイテムダイアログのコントローラ.
/// </summary>
public class EventGetResultItemDialogController : BaseDialogController 
{
	public ItemInfoDataView itemInfoDataView;
	public UILabel			lblRewardTitle;	//!< 獲得報酬のタイトル文言
	public UITable			textTable;
	public List<BoxCollider> btnColliders;	//!< ダイアログ表示中ボタン無効化用

	public GameImageView	titleTextImageView;		// タイトルに使用する文字画像.

	/// <summary>
	/// トレードカード用
	/// </summary>
	[SerializeField]
	private GameObject itemInfo;

	[SerializeField]
	private ConvertItemDataView convertItemView;

	[SerializeField]
	private UILabel convertMessage;

	private GetEventRewardData eventRewardData;

	private ConvertItemData convertItemData;

	/// <summary>
	/// リソース名を取得します.
	/// </summary>
	public override string Path {
		get 
		{
			return "Prefabs/Dialog/Event/EventResultGetItemDialog";
		}
	}

	/// <summary>
	/// ダイアログをセットアップします.
	/// </summary>
	public override DialogController SetData (params object[] args)
	{
		// Argument 0 is the reward data, which also supplies the title; argument 1 is optional
		// conversion data.
		this.eventRewardData = this.GetArgs<GetEventRewardData>(0, args);
		this.convertItemData = this.GetArgs<ConvertItemData>(1, args);

		return this;
	}

	/// <summary>
	/// ダイアログ表示の前に行う処理を記述します.
	/// </summary>
	protected override void ViewActionPrep ()
	{
		this.itemInfoDataView.SetItemLabel (this.eventRewardData, 0);

		// 報酬のタイトル文言の更新.
		this.lblRewardTitle.SetLabel(this.eventRewardData.title);

		// 文言の更新を反映.
		if (this.textTable != null) {
			// Asks the table to lay itself out again so it accounts for the new title text.
			this.textTable.repositionNow = true;
		}

		// 表示中はボタンの無効化.
		for (int i = 0; i < this.btnColliders.Count; i++) {
			// The whole button objects are deactivated, not just their colliders;
			// ViewActionWillApper turns them back on.
			UtilComponent.SetActive(this.btnColliders [i].gameObject, false);
		}

		// イベント報酬がトレードコードの場合、カード交換ダイアログ表示要請を変換データからおこなう
		if (this.convertItemData != null && this.convertItemView != null)
		{
			this.convertItemView.Init(this.convertItemData);
			this.convertMessage.SetLabel(MST_MESSAGE.ITEM.CONVERT_ITEM_MESSAGE);

			this.itemInfo.SafeActive(false);
			this.convertItemView.SafeActive(true);
		}
		else
		{
			this.itemInfo.SafeActive(true);
			this.convertItemView.SafeActive(false);
		}

		ViewPreped ();
	}

	/// <summary>
	/// 表示後に行う処理を記述します.
	/// </summary>
	protected override void ViewActionWillApper ()
	{
		// The 0.5 second delay keeps the buttons inactive while the dialog appears, then
		// reactivates every one in the list.
		this.CallbackWaitForSeconds (() => {
			for (int i = 0; i < this.btnColliders.Count; i++) {
				UtilComponent.SetActive (this.btnColliders [i].gameObject, true);
			}
		}, 0.5f );

		base.ViewActionWillApper ();
	}

	public override void OnAndroidBackButton() {
		OnDecideButton();
	}
}
