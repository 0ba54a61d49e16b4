/*
 * One entry of the gacha history modal. Init reads the history record at the given index from the
 * user cache and looks up its gacha in master data. It fills the labels for time, name, count and
 * cost, then copies one card per obtained character into the grid.
 */
using UnityEngine;
using Rabbit.Gacha.Top;

/// <summary>
/// ガチャ履歴モーダルの1件分
/// 日時・ガチャ名・回数・消費アイテムと、出たキャラのカードを表示する
/// </summary>
public class GachaHistoryDataView : BaseDataView
{
	public UILabel lblDate;
	public UILabel lblConsumeTitle;
	public UILabel lblHistoryTitle;
	public UILabel lblGachaCount;
	public UILabel lblGachaName;
	public UILabel lblConsumeItemName;
	public UILabel lblConsumeItemCount;
	public GameObject gachaHistoryCardPrefab;
	public UIGrid charaGrid;

	/// <summary>
	/// 履歴の初期化
	/// </summary>
	/// <param name="index">Cache.user.GachaHistoryData の番号</param>
	public void Init(int index)
	{
		UtilComponent.SetLabel(lblConsumeTitle, MST_MESSAGE.GACHA.SPEND_HISTORY);
		UtilComponent.SetLabel(lblHistoryTitle, MST_MESSAGE.GACHA.CHARA_GET_HISTORY);
		// The lookups below assume that index is in range and that the gacha ID and every dropped
		// character ID exist in master data.
		var content = Cache.user.GachaHistoryData[index];
		var mstGacha = Cache.mst.gacha[content.gachaId];
		UtilComponent.SetLabel(lblDate, content.updateDate.ConvertFromLanguage().ToString("yyyy/MM/dd HH:mm:ss"));
		// The count shown is the number of dropped characters; for example, a record with 10 drop
		// IDs shows 10 together with the name for the gacha type.
		UtilComponent.SetLabel(lblGachaCount, string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_FORMAT, APP_DEFINE.GACHA.GetGachaName(mstGacha.gachaType), content.dropCharaIdsList.Count));
		UtilComponent.SetLabel(lblGachaName, mstGacha.name);
		UtilComponent.SetLabel(lblConsumeItemName, APP_DEFINE.GACHA.GetPriceUnit(mstGacha.gachaType));
		// The price text is derived from the gacha type and useItemQuantity rather than stored in
		// the record.
		UtilComponent.SetLabel(lblConsumeItemCount, APP_DEFINE.GACHA.GetPrice(mstGacha.gachaType, content.useItemQuantity));
		// The labels are filled even when the card prefab or the grid is missing; only the cards
		// are skipped.
		if (gachaHistoryCardPrefab == null || charaGrid == null)
		{
			return;
		}
		foreach (int dropCharaId in content.dropCharaIdsList)
		{
			var card = UtilComponent.CopyGameObject(gachaHistoryCardPrefab, charaGrid.transform).GetComponent<GachaHistoryCard>();
			card.SetViewData(Cache.mst.chara[dropCharaId]);
		}
		// Lays out the grid once, after all cards have been added.
		charaGrid.Reposition();
	}
}
