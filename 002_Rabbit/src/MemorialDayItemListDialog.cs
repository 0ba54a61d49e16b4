/*
 * Lists the rewards of a memorial-day lottery. SetData converts the AppData entries to
 * ItemApiData, and ViewActionPrep builds a label-only gift view for each one under the grid.
 * ViewActionWillApper then lays out the grid and resets the scroll after the base show step.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 記念日くじアイテム一覧ダイアログ
/// </summary>
public class MemorialDayItemListDialog : BaseDialogController
{
	#region フィールド変数
	[SerializeField]
	UIScrollView _itemListScrollView;
	[SerializeField]
	UIGrid _itemRootGrid;

	//アイテムリスト
	List<ItemApiData> rewardItemList = new List<ItemApiData>();
	#endregion

	#region ABaseDialogController とのメンバ 
	/// <summary>
	/// 初期化（必要なデータはこの時点で受け取る）
	/// </summary>
	/// <returns>自身を返す</returns>
	/// <param name="args">Arguments.</param>
	public override DialogController SetData(params object[] args)
	{
		AppData rewardList = this.GetArgs<AppData>(0, args);
		foreach (AppData rewardData in rewardList)
		{
			// Items are appended to the list, so each SetData call adds to any entries already
			// held.
			rewardItemList.Add(new ItemApiData(rewardData));
		}


		return this;
	}

	/// <summary>
	/// 表示する前の処理を書く
	/// </summary>
	protected override void ViewActionPrep()
	{
		foreach (var rewardItem in rewardItemList)
		{
			var view = PrefabBehaviour.Load<MailGiftDataView>(PREFAB_PATH.PARTS.MAIL.MAIL_GIFT_VIEW, _itemRootGrid.transform, string.Format("{0}_{1}", rewardItem.itemType, rewardItem.itemId));
			//アイテムの値を設定する
			view.SetItemLabel(rewardItem);

			view.ViewWillApper(null);
		}

		ViewPreped();
	}

	/// <summary>
	/// 表示の次の処理を書く
	/// </summary>
	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();
		// Reposition runs after the views exist so the grid can lay them out, and the scroll reset
		// then fits the new content.
		_itemRootGrid.Reposition();
		_itemListScrollView.ResetPosition();
	}
	#endregion
}
