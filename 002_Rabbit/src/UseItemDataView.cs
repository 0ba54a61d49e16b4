/*
 * Shows one owned usable item with its count, image, name and description, and on use opens the
 * catalog or multi-catalog screen for it. SetItem must run before OnUse, because OnUse reads the
 * master data and item type that SetItem stores.
 */
using Rabbit;
using UnityEngine;

public class UseItemDataView : BaseDataView {

	public GameImageView itemImage;

	public UILabel lblItemName;							// アイテム名ラベル.
	public UILabel lblItemExplain;                      // アイテム説明ラベル.
	public UILabel lblItemCount;						// アイテム所持数ラベル.
	public UILabel lblUseItemButton;					// つかうラベル.
	public GameObject objUseShadow;						// 非活性時の灰色部分.
	private MstItemData mstItemData;					// マスターアイテムデータ
	private APP_DEFINE.MAIL.ITEM_TYPE itemType;			// アイテムごとの処理を変えるとき用.

    /// <summary>
    /// アイテムの情報をセットする
    /// </summary>
    /// <param name="userItem">ユーザの持っているアイテムの情報.</param>
    public void SetItem( UserUseItemData userItem ) {
        // アイテム個数表示.
        UtilComponent.SetLabel( lblItemCount, string.Format( "x{0}", userItem.itemCount ) );
        // A count of 0 shows the grey shadow; a count of 3 gives the label x3 and no shadow.
        UtilComponent.SetActive( objUseShadow, userItem.itemCount == 0 );
        // アイテム情報取り込み.
        int itemId = userItem.itemId;
        itemImage.LoadItemImage( itemId );
        mstItemData = Cache.mst.item[ itemId ];
        // アイテム名セット.
        UtilComponent.SetLabel( lblItemName, mstItemData.name );
        // 説明文セット.
        var comment = mstItemData.comment;
        // For multi-catalog items the description is a format string whose placeholder receives
        // the close date, converted by ConvertFromLanguage and written as year/month/day
        // hours:minutes.
        if ( Cache.mst.MstMultiCatalogItem.ContainsKey(mstItemData.itemId) ) {
	        comment = string.Format(comment, Cache.mst.MstMultiCatalogItem[mstItemData.itemId].CloseDate.ConvertFromLanguage().ToString("yyyy/M/d HH:mm") ); 
        }

        UtilComponent.SetLabel( lblItemExplain, comment );

        // ラベルセット.
        UtilComponent.SetLabel( lblUseItemButton, MST_MESSAGE.BUTTON.USE_ITEM );

        itemType = ( APP_DEFINE.MAIL.ITEM_TYPE )mstItemData.itemType;
	}

	/// <summary>
	/// アイテムの使用ボタンを押した時の処理.
	/// </summary>
	public void OnUse() {
        switch( itemType ) {

            case APP_DEFINE.MAIL.ITEM_TYPE.CATALOG:
				var option = new UseItemCatalogDisplayOption(mstItemData.itemId);
				AppMgrs.scene.Next( option );
                 break;
			// コラボ記念パックアイテム
			case APP_DEFINE.MAIL.ITEM_TYPE.MULTI_CATALOG:
				var multiOption = new MultiCatalogPanelDisplayOption(mstItemData.itemId);
				AppMgrs.scene.Next(multiOption);
				break;  
			// Other item types do nothing on use.
			default:
				break;
        }
	}

}
