/*
 * Fills an item entry for the item list tabs and tints it by tab. SetItemLabel stores the item,
 * then uses the tab to pick the image type and the master table, arousal items or over-limit
 * items, that supplies the name and comment by item id. SetColor picks a high and middle color
 * pair per tab and paints the frame, backgrounds, bar and labels with it.
 */
using UnityEngine;

public class ItemPreDataView : BaseDataView
{
	public UserItemData		itemData;
	public GameImageView	imageView;
	public UISprite			frameBackground;
	public UISprite			imageViewHighBackground;
	public UISprite			imageViewMiddleBackground;
	public UISprite			lineBar;
	public UISprite			haveCountBackground;
	public UILabel			lblTitle;
	public UILabel			lblMessage;
	public UILabel			lblQuantity;
	public ButtonComponent	buttonComponent;

	private Color colorItemHigh;
	private Color colorItemMiddle;

	//
	// Public Methods
	//
	public void SetItemLabel( UserItemData itemData, APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB tabStatus )
	{
		this.itemData = itemData;

		// MAIN and MOB read the same table; other tabs keep the previous image type and labels but
		// still load the image and count below.
		switch( tabStatus )
		{
		case APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.MAIN:
			imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL;
			UtilComponent.SetLabel( lblTitle, Cache.mst.arousalItem[itemData.itemId].name );
			UtilComponent.SetLabel( lblMessage, Cache.mst.arousalItem[itemData.itemId].comment );
			break;

		case APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.MOB:
			imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL;
			UtilComponent.SetLabel( lblTitle, Cache.mst.arousalItem[itemData.itemId].name );
			UtilComponent.SetLabel( lblMessage, Cache.mst.arousalItem[itemData.itemId].comment );
			break;

		case APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.OVER_LIMIT:
			imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_UR_OVERLIMIT;
			UtilComponent.SetLabel( lblTitle, Cache.mst.overlimitItem[itemData.itemId].name );
			UtilComponent.SetLabel( lblMessage, Cache.mst.overlimitItem[itemData.itemId].comment );
			break;

		default:
			break;
		}
		imageView.LoadItemImage( itemData.itemId );
		UtilComponent.SetLabel( lblQuantity, string.Format( MST_MESSAGE.ITEM.DEFAULT_UNIT, itemData.itemCount.ToString() ) );
	}

	public void SetColor( APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB tabStatus )
	{
		// Other tabs keep the colors from the last call, since the color fields persist across
		// calls.
		switch( tabStatus )
		{
		case APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.MAIN:
			colorItemHigh = APP_DEFINE.COLOR.colorFrameHighBlue;
			colorItemMiddle = APP_DEFINE.COLOR.colorFrameMiddleBlue;
			break;

		case APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.MOB:
			colorItemHigh = APP_DEFINE.COLOR.colorFrameHighPink;
			colorItemMiddle = APP_DEFINE.COLOR.colorFrameMiddlePink;
			break;

		case APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.OVER_LIMIT:
			colorItemHigh = APP_DEFINE.COLOR.colorFrameHighYellow;
			colorItemMiddle = APP_DEFINE.COLOR.colorFrameMiddleYellow;
			break;

		default:
			break;
		}
		// The high color goes to the frame and the top image background, the middle color to the
		// rest.
		frameBackground.color = colorItemHigh;
		imageViewHighBackground.color = colorItemHigh;
		imageViewMiddleBackground.color = colorItemMiddle;
		lineBar.color = colorItemMiddle;
		haveCountBackground.color = colorItemMiddle;
		lblTitle.color = colorItemMiddle;
		lblTitle.color = colorItemMiddle;
		lblMessage.color = colorItemMiddle;
	}
}
