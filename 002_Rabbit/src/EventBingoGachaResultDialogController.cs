using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the items won in one draw, with a title chosen by the highest rarity among them.
/// </summary>
public class EventBingoGachaResultDialogController : BaseDialogController{
	// ガシャの引いた結果の格納場所
	public UIGrid itemRoot = null;
	// ガシャの結果ターゲットのプレハブ
	public ItemInfoDataView prefabItenInfo = null;
	// レア度タイトル
	public UILabel lblGachaTitle = null;
	// レア度のタイトル文言
	public APP_DEFINE.KeyValueStringTable[] rareTitleList = null;
	// タイトル文言
	public string titleFormat = MESSAGE_DEFINE.EVENT.BINGO_GACHA_RESULT_TITLE;

	// 当たった
	public List<MstEventBingoGachaItemData> getItemList;
	// 当たったガシャアイテムでの一番高いレア度
	public int maxRare = 0;

	public override string PrefabName
	{
		get { return "EventBingoGachaResultDialog"; }
	}

	public override DialogController SetData(params object[] args)
	{
		this.getItemList = this.GetArgs<List<MstEventBingoGachaItemData>>(0, args);
		this.maxRare     = this.GetArgs<int>(1, args);
		return this;
	}

	/// <summary>
	/// 表示直前処理.
	/// </summary>
	protected override void ViewActionWillApper()
	{
		this.InitGachaResultItem(this.getItemList, this.maxRare);
		base.ViewActionWillApper();
	}

	/// <summary>
	/// ガシャ結果アイテム初期化
	/// </summary>
	/// <param name="getItemList">当たったアイテム一覧</param>
	/// <param name="maxRare">当たったアイテムの一番高いレア度</param>
	private void InitGachaResultItem(List<MstEventBingoGachaItemData> getItemList, int maxRare)
	{
		///レア度タイトル
		if(this.lblGachaTitle != null){
			// Only an entry whose Key equals maxRare sets the title; with no match the label keeps
			// its prefab text.
			foreach(APP_DEFINE.KeyValueStringTable kvs in this.rareTitleList){
				if(kvs.Key == maxRare){
					string text = string.Format(this.titleFormat, kvs.Value);
					this.lblGachaTitle.SetLabel(text);
				}
			}
		}
		// itemNumber starts at 1 and is formatted as four digits, so the third item is named with the
		// suffix "0003", keeping object names in draw order.
		int itemNumber = 1;
		foreach (MstEventBingoGachaItemData gachaItem in getItemList) {
			this.MakeItem(gachaItem, this.itemRoot.transform, itemNumber);

			itemNumber++;
		}
		this.itemRoot.Reposition();
	}

	/// <summary>
	/// 報酬の表示を生成
	/// </summary>
	private ItemInfoDataView MakeItem(MstEventBingoGachaItemData getItemData, Transform parent, int itemNumber)
	{
		ItemInfoDataView view = UnityEngine.Object.Instantiate(this.prefabItenInfo);
		view.transform.ReParentTransform(parent);
		// The numbered suffix keeps sibling names unique and sortable for the grid.
		view.name = this.prefabItenInfo.name + string.Format("{0:D4}", itemNumber);
		view.SetItemLabel(
			getItemData
		);
		view.SetActive(true);

		return view;
	}
}
