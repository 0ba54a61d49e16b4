/*
 * Fills the reward list for one bingo card. It counts the player's non-UNACTIVE bingo lines and
 * finds the highest bingoNo, then gives each reward entry a status. The entry with the highest
 * number goes to the dedicated completion view. Every other entry becomes a new child of the grid,
 * and the grid is laid out at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// イベント専用ビンゴギフトリストデータビュー
/// </summary>
public class EventBingoGiftListDataView : BaseDataView
{
	/// <summary>
	/// 1番下のコンプリート報酬表示に使用する
	/// </summary>
	[SerializeField] private EventBingoGiftDataView completeGiftDataView;

	/// <summary>
	/// インスタンスする報酬表示ビュー
	/// </summary>
	[SerializeField] private EventBingoGiftDataView prefabGiftItem;

	/// <summary>
	/// 報酬表示を増やすGrid
	/// </summary>
	[SerializeField] private UIGrid giftRoot;

	/// <summary>
	/// ビンゴ報酬リストを表示する
	/// <br/>最終ビンゴ番号の報酬情報のみ完了報酬下部に大表示する
	/// </summary>
	/// <param name="cardId"></param>
	/// <param name="isDisplayClearItem"></param>
	public void InitBingoGiftList(int cardId, bool isDisplayClearItem = false, Dictionary<int, UserBingoListData> userBingoListData = null)
	{
		var eventBingoItemInfo = Cache.mst.eventBingoItemList[cardId];

		if ( userBingoListData == null)
		{
			userBingoListData = new Dictionary<int, UserBingoListData>();
		}
		// Example: three entries, two of them not UNACTIVE, give 2, so rewards numbered 1 and 2
		// are drawn as CLEARD below.
		int listClearCount = 0;
		// クリア済みのリスト数を数える
		foreach (var keyValue in userBingoListData)
		{
			if(keyValue.Value.listStatus != APP_DEFINE.EVENT.BINGO_LIST_STATUS.UNACTIVE)
				listClearCount++;
		}

		// Starting at int.MinValue lets any bingoNo win the first comparison. With no entries it
		// stays there and only the reposition runs.
		int index = int.MinValue;
		// 一番大きいビンゴグリッドがコンプリートグリッドになるのでまずそれを算出
		foreach (var item in eventBingoItemInfo)
		{
			if (index < item.Value.bingoNo)
			{
				index = item.Value.bingoNo;
			}
		}


		// グリット群を呼び出し
		foreach (var item in eventBingoItemInfo )
		{
			var data = item.Value;
			bool isComplete = data.bingoNo == index;
			APP_DEFINE.EVENT.BINGO_GRID_STATUS gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE;
			
			if(data.bingoNo <= listClearCount)
			{
				gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD;
			}

			// 1番大きいナンバーなら特殊処理
			if (isComplete)
			{
				this.completeGiftDataView.InitEventBingoGift(data, isDisplayClearItem, gridStatus);
				continue;
			}

			// ビンゴグリットをリストに並べ
			EventBingoGiftDataView listItem = null;
			// A serialized prefab is cloned when one is set; otherwise the view is loaded by path.
			// Either way the name ends in the zero-padded number, so 7 becomes 0007.
			if (this.prefabGiftItem != null)
			{
				listItem = UnityEngine.Object.Instantiate(this.prefabGiftItem);
			
				UtilComponent.ReParentTransform(listItem.transform, this.giftRoot.transform);
				listItem.name = this.prefabGiftItem.name + string.Format("{0:D4}", data.bingoNo);
			}
			else
			{
				listItem = PrefabBehaviour.Load<EventBingoGiftDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_BINGO_GIFT_DATA_VIEW, this.giftRoot.transform, string.Format("{0:D4}", data.bingoNo));
			}
			listItem.ViewWillApper(null);
			// List cells always pass true, so they show the reward item whatever their status.
			listItem.InitEventBingoGift(data, true, gridStatus);
		}
		// グリッドリストの並べなおし
		this.giftRoot.Reposition();
		this.giftRoot.repositionNow = true;

	}
}
