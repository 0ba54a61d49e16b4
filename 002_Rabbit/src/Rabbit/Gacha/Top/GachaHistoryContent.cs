/*
 * Builds one gacha history entry from Cache.user.GachaHistoryData[index] and its master gacha
 * record. It fills the date, the type and card count, the gacha name, and the spent item unit and
 * amount. Then it makes one card per dropped character in the grid, repositions the grid and may
 * stretch the widget.
 */
using System.Linq;
using System.Linq.Expressions;
using UniRx;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
	/// <summary>
	/// ガチャ履歴のスクロール内で使われるcontent
	/// </summary>
	public class GachaHistoryContent : MonoBehaviour
	{
		[SerializeField]
		UILabel date;
		
		[SerializeField]
		UILabel consumeTitleText;

		[SerializeField]
		UILabel historyTitleText;

		[SerializeField]
		UILabel gachaCount;

		[SerializeField]
		UILabel gachaName;

		[SerializeField]
		UILabel consumeItemName;

		[SerializeField]
		UILabel consumeItemCount;
		
		[SerializeField]
		GameObject gachaHistoryCardPrefab;

		[SerializeField]
		UIWidget contentWidget;

		[SerializeField]
		UIGrid charaGrid;

		/// <summary>
		/// 履歴の初期化
		/// </summary>
		/// <param name="index">Index.</param>
		public void Init(int index)
		{
			consumeTitleText.SetLabel(MST_MESSAGE.GACHA.SPEND_HISTORY);
			historyTitleText.SetLabel(MST_MESSAGE.GACHA.CHARA_GET_HISTORY);
			var content = Cache.user.GachaHistoryData[index];
			var mstGacha = Cache.mst.gacha[content.gachaId];
			// The timestamp is converted by ConvertFromLanguage and then printed as year/month/day
			// and 24-hour time.
			date.SetLabel(content.updateDate.ConvertFromLanguage().ToString("yyyy/MM/dd HH:mm:ss"));
			gachaCount.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_FORMAT, APP_DEFINE.GACHA.GetGachaName(mstGacha.gachaType), content.dropCharaIdsList.Count));
			gachaName.SetLabel(mstGacha.name);
			consumeItemName.SetLabel(APP_DEFINE.GACHA.GetPriceUnit(mstGacha.gachaType));
			consumeItemCount.SetLabel(APP_DEFINE.GACHA.GetPrice(mstGacha.gachaType, content.useItemQuantity));
			content.dropCharaIdsList.ForEach(dropCharaId => {
				// Instantiating with false keeps the prefab's local layout under the grid; the
				// prefab must carry GachaHistoryCard.
				var card = Instantiate(gachaHistoryCardPrefab, charaGrid.transform, false).GetComponent<GachaHistoryCard>();
				card.SetViewData(Cache.mst.chara[dropCharaId]);
				card.SafeActive();
			});
			// Reposition runs once after all cards exist, so the grid lays them out together.
			charaGrid.Reposition();
			// Above two cards, the height becomes count × cellHeight + 7; for example, 10 cards at
			// 30 gives 307. With two or fewer, the prefab height is kept.
			if (content.dropCharaIdsList.Count > 2) {
				// 行数を発見して、スクロールバーの表示を調整する。
				contentWidget.height = (int)(content.dropCharaIdsList.Count * charaGrid.cellHeight) + 7;
			}
		}
	}
}
