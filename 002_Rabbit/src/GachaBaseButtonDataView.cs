/*
 * Sets up a gacha purchase button from a GachaData. InitGachaData stores the data, then
 * CreateGachaButton picks materials, sprites and label text by gacha type. SetBand picks the band
 * sprite by rarity. For the two coin types, SaleInfo fills the discount widgets, and GetEffective
 * builds their count text. The gachaData property must be set before CreateGachaButton runs,
 * because the coin branch and SaleInfo read its counts and permission checks.
 * RewriteEffectiveLabel is a separate helper that writes the same kind of count text straight into
 * a label.
 */
using UnityEngine;

public class GachaBaseButtonDataView : BaseDataView
{
	/// <summary>
	/// Set only by InitGachaData, so CreateGachaButton and SaleInfo read whatever was passed in the
	/// latest init call.
	/// </summary>
	public GachaData gachaData { get; private set; }

	////////////////////////////////
	// インスペクタ上で設定したUIのreferences
	////////////////////////////////

	public ButtonComponent buttonComponent;
	public BoxCollider buttonCollider;

	public GameObject normalButton;
	[Header ("normal button")]
	public ItemDataComponent normalBtnItemDataComponent;
	public UITexture btnBack;
	public UITexture btnDent;
	public UISprite btnIcon;
	public UISprite btnBand;
	public UISprite lblArrow;
	public UILabel lblTextOne;
	public UILabel lblTextMulti;

	public Material matBackBlue;
	public Material matBackPink;
	public Material matBackOrange;
	public Material matDentBlue;
	public Material matDentPink;
	public Material matDentOrange;

	public UILabel lblGacheExcute;

	[Header ("discount info")]
	public DiscountInfoComponent discoutInfoOne;
	public DiscountInfoComponent discoutInfoMulti;
	public GameObject objDiscountInfoBase;
	public DiscountInfoComponent[] discoutInfoBase;

	////////////////////////////////
	// 変数
	////////////////////////////////

	public bool isSingleGacha;

	////////////////////////////////
	// パブリック関数
	////////////////////////////////

	public void InitGachaData (GachaData gachaData, APP_DEFINE.GACHA.GACHA_STATUS gachaStatus, bool isSingleGacha)
	{
		// Assigned before CreateGachaButton runs, because that method and SaleInfo read
		// this.gachaData rather than their parameter.
		this.gachaData = gachaData;
		this.isSingleGacha = isSingleGacha;
		CreateGachaButton (gachaData.baseGachaData, gachaStatus);
	}

	// ガチャボタンを作成する
	protected virtual void CreateGachaButton (BaseGachaData data, APP_DEFINE.GACHA.GACHA_STATUS status)
	{
		// Turns the normal button back on and recentres the collider, so a reused view starts from
		// the same layout.
		normalButton.SetActive (true);
		buttonCollider.center = Vector3.zero;

		// Defaults are the pink coin look; the switch overrides these locals per type, and the
		// default case keeps them unchanged.
		Material tBackMat = matBackPink;
		Material tDentMat = matDentPink;
		string tIconSprite = "icon_stella";
		string tArrowSprite = "gacha_arrow2_1";
		// The price is formatted into the message template; for example, coin 300 fills the
		// template's placeholder with 300.
		string tTextOne = string.Format (MST_MESSAGE.GACHA.DEFAULT_ONE_TXT, data.coin);
		string tTextTen = string.Format (MST_MESSAGE.GACHA.DEFAULT_TEN_TXT, data.multipleCount, data.multipleCoin);

		// The band depends only on rarity, so it is set before and apart from the type switch.
		SetBand (data.bandType);

		// ガチャ種別に合わせてガチャを作る
		switch (data.gachaType) {
		case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
		case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
			// A label shows only when its price is zero or more and gachaData allows that kind of
			// run; for example, coin -1 hides the single label whatever the permission says.
			bool tIsCoinActive = data.coin >= 0 && gachaData.IsAbleExecuteSingleGacha ();
			bool tIsCoinTenActive = data.multipleCoin >= 0 && gachaData.IsAbleExecuteMultipleGacha ();
			UtilComponent.SetActive (lblTextOne, tIsCoinActive);
			UtilComponent.SetActive (lblTextMulti, tIsCoinTenActive);
			if (!tIsCoinActive) {// 10連ガチャのみの表示なので横にずらします
				if (tIsCoinTenActive) {
					tTextTen = string.Format (MST_MESSAGE.GACHA.DEFAULT_TEN_TXT, data.multipleCount, data.multipleCoin);
					// Moves the single label left by its own width, for example x 100 and width 80
					// gives x 20.
					lblTextOne.transform.localPosition = new Vector3 (lblTextOne.transform.localPosition.x - lblTextOne.width, lblTextOne.transform.localPosition.y);
				}
			}
			// Only the two coin types reach SaleInfo; the other types never show sale text.
			SaleInfo (data);
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
			tBackMat = matBackBlue;
			tDentMat = matDentBlue;
			tIconSprite = "icon_ticket";
			tArrowSprite = "gacha_arrow2_2";
			tTextOne = string.Format (MST_MESSAGE.GACHA.TICKET_ONE_TXT, data.coin);
			// A ticket gacha has no multiple text, and all discount widgets are hidden because
			// SaleInfo is not called.
			tTextTen = string.Empty;
			UtilComponent.SetActive (discoutInfoOne, false);
			UtilComponent.SetActive (discoutInfoMulti, false);
			UtilComponent.SetActive (discoutInfoBase, false);
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
			tBackMat = matBackOrange;
			tDentMat = matDentOrange;
			tIconSprite = string.Empty;
			tArrowSprite = "gacha_arrow2_2";
			tTextOne = string.Empty;
			tTextTen = string.Empty;
			UtilComponent.SetActive (btnIcon, false);
			// An item gacha shows its cost item through the item data component, so the icon is
			// hidden and both text labels are blanked.
			normalBtnItemDataComponent.SetItemData (gachaData.baseGachaData.dropType, gachaData.baseGachaData.itemId, gachaData.baseGachaData.coin);
			break;
		default:
			break;
		}

		// Applied after the switch, so each case only has to change the locals it needs.
		UtilComponent.SetTexture (btnBack, tBackMat);
		UtilComponent.SetTexture (btnDent, tDentMat);
		UtilComponent.SetSprite (btnIcon, tIconSprite);
		UtilComponent.SetSprite (lblArrow, tArrowSprite);
		UtilComponent.SetLabel (lblTextOne, tTextOne);
		UtilComponent.SetLabel (lblTextMulti, tTextTen);

		UtilComponent.SetLabel (lblGacheExcute, MST_MESSAGE.GACHA.NOMAL_GACHA_EXECHUTE);
	}

	// ガチャボタンの表示をセット (このクラスの値はボタン固定)
	protected void SetBand (APP_DEFINE.CARD.RARE type)
	{
		string tSpriteName = APP_DEFINE.GACHA.gachaButtonLabel_R;
		// UR and SSR use band sprites, while SR, N and R use label sprites.
		switch (type) {
		case APP_DEFINE.CARD.RARE.UR:
			tSpriteName = APP_DEFINE.GACHA.gachaButtonBand05;
			break;
		case APP_DEFINE.CARD.RARE.SSR:
			tSpriteName = APP_DEFINE.GACHA.gachaButtonBand04;
			break;
		case APP_DEFINE.CARD.RARE.SR:
			tSpriteName = APP_DEFINE.GACHA.gachaButtonLabel_SR;
			break;
		case APP_DEFINE.CARD.RARE.N:
		case APP_DEFINE.CARD.RARE.R:
			tSpriteName = APP_DEFINE.GACHA.gachaButtonLabel_R;
			break;
		default:
			tSpriteName = string.Empty;
			UtilComponent.SetActive (btnBand, false);
			break;
		}
		UtilComponent.SetActive (btnBand, true);
		UtilComponent.SetSprite (btnBand, tSpriteName);
	}

	// 割引処理
	private void SaleInfo (BaseGachaData data)
	{
		// True only for ONLY_PAID_COIN; this flag is passed to every SetDiscountInfo call and
		// gates the limit branch below.
		bool tDiscountOptionEnable = (data.gachaType.Equals (APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN));

		// A sale stays active while the user's run count is below the sale count; for example,
		// onceCount 0 and firstSaleCount 1 turns the first sale on.
		bool tFirstSale = gachaData.onceCount < data.firstSaleCount;
		bool tMultiSale = gachaData.multipleCount < data.multipleSaleCount;
		// These feed GetEffective's isOnce argument, which picks between the two fixed single-run
		// texts.
		bool tIsOnlyOneCount = data.maxGachaCount == 1;
		bool tIsMultipleCount = data.multipleMaxGachaCount == 1;

		// The limit branch is reached only for a paid-only gacha once neither sale applies.
		bool tIsMaxGachaCount = tDiscountOptionEnable && (!tFirstSale && !tMultiSale);

		// When both sales apply, the shared base panel is used, with index 0 for the single sale
		// and index 1 for the multiple sale, so discoutInfoBase needs at least two entries.
		if (tFirstSale && tMultiSale) {
			UtilComponent.SetActive (objDiscountInfoBase, true);
			UtilComponent.SetActive (discoutInfoBase [0], true);
			APP_DEFINE.GACHA.GACHA_SALE_TYPE firstType = UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE> (data.firstSaleType);
			discoutInfoBase [0].SetDiscountInfo (1, data.firstSaleCoin, GetEffective (firstType, data.firstSaleCount, tIsOnlyOneCount), tDiscountOptionEnable, true, true);
			UtilComponent.SetActive (discoutInfoBase [1], true);
			APP_DEFINE.GACHA.GACHA_SALE_TYPE multiType = UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE> (data.multipleSaleType);
			discoutInfoBase [1].SetDiscountInfo (data.multipleCount, data.multipleSaleCoin, GetEffective (multiType, data.multipleSaleCount, tIsMultipleCount), tDiscountOptionEnable, true, true);
		} else if (tFirstSale) {
			// A single sale alone uses its own widget with a count of 1.
			UtilComponent.SetActive (discoutInfoOne, true);
			APP_DEFINE.GACHA.GACHA_SALE_TYPE firstType = UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE> (data.firstSaleType);
			discoutInfoOne.SetDiscountInfo (1, data.firstSaleCoin, GetEffective (firstType, data.firstSaleCount, tIsOnlyOneCount), tDiscountOptionEnable, true, true);
		} else if (tMultiSale) {
			UtilComponent.SetActive (discoutInfoMulti, true);
			APP_DEFINE.GACHA.GACHA_SALE_TYPE multiType = UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE> (data.multipleSaleType);
			discoutInfoMulti.SetDiscountInfo (data.multipleCount, data.multipleSaleCoin, GetEffective (multiType, data.multipleSaleCount, tIsMultipleCount), tDiscountOptionEnable, true, true);
		} else if (tIsMaxGachaCount) {

			// Here a limit above zero means the run count is capped, and that cap is shown as
			// FRAME text.
			int tMultipleMaxGachaCount = data.multipleMaxGachaCount;
			int tMaxGachaCount = data.maxGachaCount;

			bool tIsMultipleCountEnable = 0 < tMultipleMaxGachaCount;
			bool tIsOneCountEnable = 0 < tMaxGachaCount;
			if (tIsMultipleCountEnable && tIsOneCountEnable) { // 両方あるケース
				// Inside this branch both limits are positive, so this yields
				// tMultipleMaxGachaCount; for example, 3 builds the text for 3.
				int tExpectedGachaCount = tMultipleMaxGachaCount <= 0 ? tMaxGachaCount : tMultipleMaxGachaCount;
				APP_DEFINE.GACHA.GACHA_SALE_TYPE effectiveType = APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME;
				UtilComponent.SetActive (discoutInfoMulti, true);
				// The limit branches pass false as the fifth argument, where the sale branches
				// pass true.
				discoutInfoMulti.SetDiscountInfo (data.multipleCount, data.multipleSaleCoin, GetEffective (effectiveType, tExpectedGachaCount, tIsMultipleCount), tDiscountOptionEnable, false, true);
			} else if (tIsMultipleCountEnable) { // multipleあるだけ
				UtilComponent.SetActive (discoutInfoMulti, true);
				APP_DEFINE.GACHA.GACHA_SALE_TYPE effectiveType = APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME;
				discoutInfoMulti.SetDiscountInfo (data.multipleCount, data.multipleSaleCoin, GetEffective (effectiveType, data.multipleMaxGachaCount, tIsMultipleCount), tDiscountOptionEnable, false, true);
			} else if (tIsOneCountEnable) { // maxだけ
				UtilComponent.SetActive (discoutInfoOne, true);
				APP_DEFINE.GACHA.GACHA_SALE_TYPE effectiveType = APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME;
				discoutInfoOne.SetDiscountInfo (1, data.firstSaleCoin, GetEffective (effectiveType, data.maxGachaCount, tIsOnlyOneCount), tDiscountOptionEnable, false, true);
			} else {
				// With no limits, empty info goes on the single widget when a single price exists
				// (coin 0 or more), and otherwise on the multiple widget.
				bool tIsOne = data.coin >= 0;
				DiscountInfoComponent tComponent = tIsOne ? discoutInfoOne : discoutInfoMulti;
				UtilComponent.SetActive (tComponent, true);
				tComponent.SetDiscountInfo (0, 0, string.Empty, tDiscountOptionEnable, false, false);
			}
		}
	}

	// 回数に合わせてテキストを作る
	protected string GetEffective (APP_DEFINE.GACHA.GACHA_SALE_TYPE saleType, int saleCount, bool isOnce)
	{
		// FRAME with a count of 1 gets a fixed text, GACHA_COUNT_ONCE when isOnce and
		// GACHA_ONCE_FIRST otherwise. Any other case formats the count into that sale type's
		// entry, so GACHA_TYPE_FORMAT must hold every type passed in.
		if (saleType == APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME && saleCount == 1) {
			return isOnce ? MST_MESSAGE.GACHA.GACHA_COUNT_ONCE : MST_MESSAGE.GACHA.GACHA_ONCE_FIRST;
		} else {
			return string.Format (MST_MESSAGE.GACHA.GACHA_TYPE_FORMAT [saleType], saleCount);
		}
	}

	// 割引情報を書き換え
	protected void RewriteEffectiveLabel (UILabel label, APP_DEFINE.GACHA.GACHA_SALE_TYPE saleType, int saleCount)
	{
		// Follows the same rule as GetEffective, but the count-1 FRAME case always uses
		// GACHA_ONCE_FIRST, and the text goes directly to the label.
		if (saleType == APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME && saleCount == 1) {
			UtilComponent.SetLabel (label, MST_MESSAGE.GACHA.GACHA_ONCE_FIRST);
		} else {
			UtilComponent.SetLabel (label, string.Format (MST_MESSAGE.GACHA.GACHA_TYPE_FORMAT [saleType], saleCount));
		}
	}
}
