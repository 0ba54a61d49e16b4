/*
 * Fills a gacha info panel from a GachaData. It shows the one background that matches the gacha
 * type and sets the name and description. It then shows either the free text or the formatted
 * price, followed by the user's held amount and the price unit.
 */
using UnityEngine;

public class GachaDataView : BaseDataView
{
	/// <summary>
	/// Inspector-editable format for the held amount; the default "{0}" shows only the amount.
	/// </summary>
	public string formatUserHaving = "{0}";

	public GachaData gachaData { get; private set; }

	////////////////////////////////
	// インスペクタ上で設定したUIのreferences
	////////////////////////////////
	public UILabel gachaName;
	public UILabel gachaDesctiption;
	public UILabel gachaPrice;
	public UILabel gachaFreePrice;
	public UILabel gachaPriceUnit;
	public UILabel userHaving;

	//ガチャ背景　
	public GameObject normalBackGround;
	public GameObject starGachaBackGround;
	public GameObject premiumGachaBackGround;
	public ButtonComponent buttonComponent;

	////////////////////////////////
	// パブリック関数
	////////////////////////////////

	public void InitGachaData (GachaData gachaData)
	{
		this.gachaData = gachaData;
		BaseGachaData tBaseData = this.gachaData.baseGachaData;

		// Every background is hidden first so that at most one shows; the null checks let prefabs
		// leave some backgrounds out, and ITEM or other types show none.
		if (this.normalBackGround != null)
			this.normalBackGround.SetActive (false);
		if (this.starGachaBackGround != null)
			this.starGachaBackGround.SetActive (false);
		if (this.premiumGachaBackGround != null)
			this.premiumGachaBackGround.SetActive (false);
		switch (tBaseData.gachaType) {	//　ガチャ背景の変更
		case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
			if (this.normalBackGround != null)
				this.normalBackGround.SetActive (true);
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
		case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
			if (this.starGachaBackGround != null)
				this.starGachaBackGround.SetActive (true);
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
			if (this.premiumGachaBackGround != null)
				this.premiumGachaBackGround.SetActive (true);
			break;
		default:
			break;
		}
        
		UtilComponent.SetLabel (gachaName, tBaseData.name);
		UtilComponent.SetLabel (gachaDesctiption, tBaseData.description);

		if (this.gachaData.isOneFree) {	//無料ガチャ
			UtilComponent.SetLabel (gachaFreePrice, MST_MESSAGE.GACHA.GACHA_FREE_FORMAT);
			UtilComponent.SetLabel (gachaPrice, string.Empty);
		} else {  //有料ガチャ
			UtilComponent.SetLabel (gachaFreePrice, string.Empty);
			string tPrice = APP_DEFINE.GACHA.GetPrice (tBaseData.gachaType, tBaseData.coin);
			UtilComponent.SetLabel (gachaPrice, string.Format (MST_MESSAGE.GACHA.GACHA_PRICE_FORMAT, tPrice));
			if (gachaName != null && gachaPrice != null) {
				// Puts the price at half of the name's scaled width; for example, scale 1 and
				// width 200 places it at x 100.
				float tEndPositionX = gachaName.transform.localScale.x * gachaName.localSize.x * 0.5f;
				gachaPrice.transform.localPosition = new Vector3 (tEndPositionX, gachaPrice.transform.localPosition.y, gachaPrice.transform.localPosition.z);
			}
		}

		// The user's held amount comes from Cache.user.param and goes through the same GetPrice
		// formatting as the price.
		string tUserPrice = APP_DEFINE.GACHA.GetPrice (tBaseData.gachaType, APP_DEFINE.GACHA.GetHaveCount(tBaseData.gachaType, Cache.user.param));
		UtilComponent.SetLabel (userHaving, string.Format (formatUserHaving, tUserPrice));

		UtilComponent.SetLabel (gachaPriceUnit, string.Format (MST_MESSAGE.GACHA.GACHA_PRICE_UNIT_FORMAT, APP_DEFINE.GACHA.GetPriceUnit (tBaseData.gachaType)));
	}
}
