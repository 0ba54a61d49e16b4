/*
 * Confirms a campaign purchase. SetData stores the shop row. ViewActionWillApper sets the caution
 * text and adds one row per item under the table, normal items first and then bonus items, and
 * lays the table out.
 */
using System.Linq;
using UnityEngine;

public class PurchaseCampaignCheckDialogController : BaseDialogController {

	public override string Path { get { return "Prefabs/Dialog/PurchaseCampaignCheckDialog"; } }

	/// <summary>
	/// 注意書きラベル
	/// </summary>
	[SerializeField]
	private UILabel lblCaution = null;

	/// <summary>
	/// アイテムテーブル
	/// </summary>
	[SerializeField]
	private UITable table = null;

	// アイテムの元データ
	private MstShopData mstShop;

	public override DialogController SetData(params object[] args) {
		this.mstShop = (MstShopData)args[0];

		return this;
	}

	/// <summary>
	/// Awake後の準備
	/// </summary>
	protected override void ViewActionWillApper() {
		UtilComponent.SetLabel(this.lblCaution, MST_MESSAGE.SHOP.SHOP_CAMPAIGN_CAUTION);

		//アイテム
		LinqExtension.Foreach(this.mstShop.ItemData.Concat(this.mstShop.BonusItemData), e => {
			// Rows are named dropType:itemId, so a normal and a bonus entry with the same pair
			// share a name.
			var itemInfoDataView = PrefabBehaviour.Load<ItemInfoDataView>(
				PREFAB_PATH.PARTS.SHOP.SHOP_CAMPAIGN_ITEM_DATA_VIEW,
				table.transform,
				string.Concat(e.dropType, ":", e.itemId));

			itemInfoDataView.SetItemLabel(e);
			itemInfoDataView.ViewWillApper(null);
		});
		// Reposition runs after every row exists, so the table stacks them in one pass.
		this.table.Reposition();

		base.ViewActionWillApper();
	}
}
