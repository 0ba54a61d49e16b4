/*
 * Shows one reward cell of an event bingo list: a number label, then either the reward item or the
 * card's icon and text, and a clear stamp.
 */
using UnityEngine;
using Serialize;

/// <summary>
/// イベント専用ビンゴギフトデータビュー
/// </summary>
/// <remarks>
/// <see cref="SetBingoCardData(MstEventBingoCardData, MstEventBingoListData)"/> ビンゴカルド情報を指定して表示する
/// </remarks>
public class EventBingoGiftDataView : ItemInfoDataView
{
	/// <summary>グリットへのインデックス</summary>
	[SerializeField] private UILabel lblGiftNo;
	/// <summary>クリア表示</summary>
	[SerializeField] private GameObject clearStamp;

	/// <summary>出力タグ</summary>
	[SerializeField] string strFormatGiftNo = MESSAGE_DEFINE.EVENT.BINGO_GRID;

	/// <summary>
	/// グリットの表示を初期化
	/// </summary>
	/// <param name="status">グリッドのステータス</param>
	/// <param name="isDisplayClearItem">クリア報酬の表示が強制かどうか</param>
	public void InitEventBingoGift(MstEventBingoListData listData, bool isDisplayClearItem, APP_DEFINE.EVENT.BINGO_GRID_STATUS status = APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE)
	{
		UtilComponent.SetLabel(this.lblGiftNo, string.Format(strFormatGiftNo, listData.bingoNo));


		// A forced display or a cleared or just-cleared status shows the reward item itself. Any
		// other status shows the card's icon, text and quantity, looked up by event id and card id
		// in the master cache.
		if (isDisplayClearItem
			|| status == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD
			|| status == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW)
		{
			SetItemLabel(listData);
		}
		else
		{
			SetBingoCardData(Cache.mst.eventBingoCard[listData.eventId][listData.bingoCardId], listData);
		}
		// The stamp is shown for every status except UNACTIVE.
		if( status == APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE)
		{
			UtilComponent.SetActive(clearStamp, false);
		}
		else
		{
			UtilComponent.SetActive(clearStamp, true);
		}
	}
	/// <summary>
	/// ビンゴカルド情報を指定して表示する
	/// </summary>
	/// <param name="cardData"></param>
	/// <param name="listData"></param>
	private void SetBingoCardData(MstEventBingoCardData cardData, MstEventBingoListData listData)
	{
		UtilComponent.SetActive(this.ImageView, true);

		// The path template is filled with the card's event id and sort number.
		var imagePath = string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.BINGO_BOARD_SORT_ICON], cardData.eventId, cardData.sortNum);
		ImageView.LoadImageName(imagePath);


		UtilComponent.SetLabel(this.ItemName, cardData.cardText);
		// The quantity comes from the list entry, not from the card.
		SetItemQuanitity(listData.dropType, listData.itemQuantity);
	}
}
