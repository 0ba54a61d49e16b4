/*
 * Item row for mail gifts, built on ItemInfoDataView. It fills the name, quantity and image for
 * avatar and avatar-motion items. When the item has a catalog to go to, it shows a button and
 * narrows the name and quantity labels to make room.
 */
using UnityEngine;

public class MailGiftDataView : ItemInfoDataView {

	/// <summary>
	/// 移動ボタンコンポーネント
	/// </summary>
	public GameObject objButton;
	public UILabel lblButton;

	/// <summary>
	/// アイテムボタンアクティブ時のlabelの長さ設定
	/// </summary>
	[Header("アイテムボタンアクティブ時のlabelの長さ設定")]
	public UITable	itemTable;			// 調整したいlabelを格納しているTable
	/// <summary>
	/// These widths are applied only when the catalog button is shown.
	/// </summary>
	public int		widthItemNameWithObj	= 280;		// 調整後のアイテム名ラベルの横幅指定値
	public int		widthItemQuantityWithObj= 55;		// 調整後のアイテム数ラベルの横幅指定値


	#region Instance Methods

	/// <summary>
	/// アイテム名とモデル名に被りがあるので、モデル名を結合して特別な名前表示行うアバター用の表示調整
	/// </summary>
	public void SetItemLabelForAvatar(ItemApiData itemApiData) {

		var avatarMstData = Cache.mst.AvatarItem[itemApiData.itemId];
		var charaProfileId = avatarMstData.CharaProfileID;
		// The name becomes the item name, a line break, then the character profile name found
		// through the avatar's CharaProfileID. For example, "Hat" and profile "Rabbit" give
		// "Hat\nRabbit".
		var itemName = itemApiData.itemName + "\n" + Cache.mst.charaProfile[charaProfileId].name;

		UtilComponent.SetLabel(ItemName, itemName);
		// Avatar rows show no quantity.
		UtilComponent.SetLabel(ItemQuantity, string.Empty);

		SetItemImage((APP_DEFINE.DROP_TYPE)itemApiData.itemType, itemApiData.itemId);
	}

	/// <summary>
	/// アイテム名とモデル名に被りがあるので、モデル名を結合して特別な名前表示行うアバターモーション用の表示調整
	/// </summary>
	public void SetItemLabelForAvatarMotion(ItemApiData itemApiData) {
		UtilComponent.SetLabel(ItemName, itemApiData.itemName);
		// Motion rows also show no quantity, and the name is used as given.
		UtilComponent.SetLabel(ItemQuantity, string.Empty);

		SetItemImage((APP_DEFINE.DROP_TYPE)itemApiData.itemType, itemApiData.itemId);
	}

	/// <summary>
	/// 移動先カタログがあるアイテム情報の場合にボタン表示を出す
	/// </summary>
	public void SetMoveButton(ItemApiData itemApiData) {

		// 移動先カタログがあるアイテムかどうかのチェック
		var hasCatalog =
			Cache.mst.catalogData.ContainsKey(itemApiData.itemId) ||									// Avatar Mission Scenario Atlas
			( itemApiData.dropType == APP_DEFINE.DROP_TYPE.ITEM &&	// 抽選BOXアイテム
			  Cache.mst.MstMultiCatalogItem.ContainsKey(itemApiData.itemId) );

		// hasCatalog is true when the id is in catalogData, or when the drop type is ITEM and the
		// id is in MstMultiCatalogItem.
		UtilComponent.SetActive(objButton, hasCatalog);

		// 移動先カタログがある場合、適切なボタンテキストに変更
		if(hasCatalog){
			UtilComponent.SetLabel(lblButton, MST_MESSAGE.MAIL.NEXT_TO_HAVE_ITEM);
		}

		// アイテムボタンがアクティブの場合は、アイテム欄の大きさ、配置を調整する
		if(hasCatalog && ItemName != null){
			// These null checks are needed because the labels come from the base view and may be
			// unassigned.
			ItemName.width = widthItemNameWithObj;
		}
		if(hasCatalog && ItemQuantity != null){
			ItemQuantity.width = widthItemQuantityWithObj;
		}
		if(itemTable != null){
			// The table is repositioned whether or not the button is shown.
			itemTable.Reposition();
		}
	}

	#endregion Instance Methods


	#region イベントハンドラ

	/// <summary>
	/// カタログへ移動するボタンの押下アクション
	/// 具体的にはアバターカタログかスタンプカタログに飛ぶ
	/// </summary>
	public void OnButton() {
		// Every item leads to the same destination; no item data is passed along.
		AppMgrs.scene.Next(new UseItemDisplayOption(), new UseItemTopPanelDisplayOption(true), true);
	}

	#endregion
}
