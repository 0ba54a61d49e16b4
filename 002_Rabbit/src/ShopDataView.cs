/*
 * Fills a shop item cell's quantity and price labels from master shop data, and for locked items
 * shows an overlay with the lock message.
 */
using UnityEngine;

public class ShopDataView : BaseDataView
{
	public ButtonComponent btn;
	public UILabel ItemQuantity; //販売数量
	public UILabel ItemPrice; //販売価格
	public UILabel lblHideText;
	public GameObject hideObj;
	public MstShopData shopData;

	public void SetItemLabel(MstShopData shopData)
	{
		// Stored first because GetPriceString reads this field.
		this.shopData = shopData;

		//販売数量
		ItemQuantity.SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_UNIT, shopData.itemQuantityName));
		//販売価格
		ItemPrice.SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_CURRENCY, GetPriceString()));
		if (shopData.isLock)
		{
			hideObj.SetActive(true);
			UtilComponent.SetLabel(lblHideText, MST_MESSAGE.SHOP.SHOP_LOCK);
		}
		else
		{
			hideObj.SetActive(false);
		}
	}

	private string GetPriceString()
	{
		return shopData.itemPriceName;
	}
}
