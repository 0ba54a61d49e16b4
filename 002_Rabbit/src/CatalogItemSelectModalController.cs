/*
 * Catalog item selection modal, filled before drawing from the catalog master entry and the
 * catalog item master entry passed in the display options. It either hides the item or, for a
 * character drop, shows a card view. It then sets the item info view and the text labels from the
 * user's holding of the catalog's item.
 */
using UnityEngine;

/// <summary>
/// カタログアイテム選択画面のモーダルコントローラ
/// ExternalModalController -> CatalogItemSelectModalController
/// </summary>
public class CatalogItemSelectModalController : ModalController
{
	/// <summary>
	/// キャラカードデータなどを実装するプレハブ
	/// </summary>
	public Transform trImageRoot;

	/// <summary>
	/// アイテム情報表示ビュー
	/// </summary>
	public ItemInfoDataView itemDataView;

	/// <summary>
	/// 「決定する子キャラを選択してください」
	/// </summary>
	public UILabel lblDecideCharaText;

	/// <summary>
	/// アイテム名
	/// 
	/// アイテム名を表示しない場合は'UILabel'ではなく'BoxCollider'に変更しても良い。
	/// </summary>
	public UILabel lblItemName;

	/// <summary>
	/// ユーザーの保持数
	/// </summary>
	public UILabel lblUserHaving;

	/// <summary>
	/// アイテムを隠すルートオブジェクト
	///
	/// IS_DISPLAY = true でアイテムを隠す設定になっている場合に使用する。
	/// </summary>
	public GameObject objHideItemRoot;

	/// <summary>
	/// アイテム名を表示するときのフォーマット
	/// </summary>
	public string formatItemName = "【{0}】";

	/// <summary>
	/// DBの所持数更新前と更新後の保持数を表示するフォーマット
	/// （モーダルの開かれたのとほぼ同時のタイミングでDBの所持数が更新されてしまう。）
	/// （その上で現在の所持数はDB内で保持できる。しかしここで所持数を表示したくない。。。）
	/// </summary>
	public string formatUserHaving = "{0}→{1}";

	protected override void ViewActionPrep()
	{
		// Both option entries are expected with these types; the casts and indexing here have no
		// fallback.
		var mstCatalogData =(MstCatalogData) modalDispOpt.option["mstCatalogData"];
		var mstCatalogItemData =(MstCatalogItemData) modalDispOpt.option["mstCatalogItemData"];

		// アイテムを隠すフラグがたっていたらアイドルカードデータは生成しない
		if (mstCatalogData.ItemDisplayFlg) {

			// When the display flag is set, the image root is hidden and the hiding cover is
			// shown, so no card view is built even for a character item.
			UtilComponent.SetActive(trImageRoot, false);
			UtilComponent.SetActive(objHideItemRoot, true);

		}else if (mstCatalogItemData.GetItemData().dropType == APP_DEFINE.DROP_TYPE.CHARA) {
			//プレハブを引っ張ってきて、子として付ける
			var child = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, trImageRoot);
			// For character drops, the card view is loaded under the image root and filled from
			// the master character with the item's ID.
			child.InitMaster(new ViewCharaData(Cache.mst.chara[mstCatalogItemData.GetItemData().itemId]));
			child.ViewWillApper();
		}

		// アイテム情報表示を初期化
		if (itemDataView != null) {
			itemDataView.SetItemLabel(mstCatalogItemData.GetItemData());
		}

		// 保有しているアイテム
		MstItemData mstItemData = Cache.mst.item[mstCatalogData.ItemId];

		// If the user holds the item, the caution text, the item name and a count such as 3→2
		// (held, then one less) are shown. Otherwise the decide text names the catalog item and
		// the other two labels are cleared.
		if( Cache.user.useItemHaving != null && Cache.user.useItemHaving.ContainsKey( mstItemData.itemId ) ) {
			int having = Cache.user.useItemHaving[ mstItemData.itemId ].itemCount;
			UtilComponent.SetLabel ( lblDecideCharaText, MESSAGE_DEFINE.MODAL.DECIDE_CHARA_CAUTION );
			UtilComponent.SetLabel ( lblItemName, string.Format ( mstItemData.name ) );
			UtilComponent.SetLabel ( lblUserHaving, string.Format ( formatUserHaving, having, (having)-1 ) );

		} else {
			// 保持していない場合は表示しない
			UtilComponent.SetLabel ( lblDecideCharaText, string.Format (MESSAGE_DEFINE.MODAL.DECIDE_CHARA_TEXT, mstCatalogItemData.GetItemName()) );
			UtilComponent.SetLabel ( lblItemName, string.Empty );
			UtilComponent.SetLabel ( lblUserHaving, string.Empty);
		}

		ViewPreped();
	}
}
