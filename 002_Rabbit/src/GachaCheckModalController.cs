/*
 * Fills a gacha confirmation modal from the GachaData in its display option, and turns a draw
 * button press into a second confirm dialog that hands the choice back to the caller. On
 * appearance, Init copies the option's data into the gachaData, haveCount and selectAction fields.
 * InitGachaCheckModal then colors the modal by gacha group status, lays out buttons and price
 * labels by gacha type, shows first-draw and multi-draw discounts and shifts the price icons to
 * fit them, shows a rarity balloon and shadows buttons the user cannot afford. Every layout step
 * reads those shared fields, so they must be set first. ShortCoin is a public entry that shows a
 * shortage message instead.
 */
using UnityEngine;

//---------------------------------------------------------------------------------------
/**
* @file : GachaCheckModalController.cs
* @brief : ガチャ確認モーダルの制御
* @date : 2018/09/25
* @detail
*
*/
//---------------------------------------------------------------------------------------
public class GachaCheckModalController : ModalController {

	//----------------------------------
	//Const 
	#region Const

	//----------------------------------
	//値関連
	const int MIN_FREE_COUNT = 1;				//最低回数はフレンドガチャでも1回
	/// <summary>
	/// Upper bound for a FREE gacha's draw count, which is haveCount divided by the per-draw coin.
	/// SetButtonLayout and SelectGachaData each clamp to it separately, so changing the rule in
	/// only one place would make the button label and the confirm message disagree.
	/// </summary>
	const int MAX_FREE_COUNT = 10;              //最大10回

	#endregion Const
	//----------------------------------

	//----------------------------------
	//変数系
	#region Field

	//----------------------------------
	// UIパーツ
	#region ui 

	/// <summary>
	/// ワンガチャボタン
	/// </summary>
	public ButtonComponent onceGachaButton;
	/// <summary>
	/// マルチガチャボタン
	/// </summary>
	public ButtonComponent multipleGachaButton;
	/// <summary>
	/// シングルボタン
	/// </summary>
	public ButtonComponent singleGachaButton;
	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public ButtonComponent closeGachaButton;

	/// <summary>
	/// バナーイメージ
	/// </summary>
	public GameImageView bannerImage;

	/// <summary>
	/// ガチャ所持単位
	/// </summary> 
	public UILabel gachaPriceUnit;

	/// <summary>
	/// アイコンのスプライト
	/// </summary>
	public UISprite UnitIcon;

	/// <summary>
	/// Tinted together with userHaving in SetButtonLayout: green for FREE, red for COIN, blue for
	/// TICKET and the event color for ITEM.
	/// </summary>
	public UISprite arrowIcon;

	/// <summary>
	/// ユーザーの持ち値
	/// </summary>
	public UILabel userHaving;

	/// <summary>
	/// Sprites swapped by SetModalColor according to the gacha group status; statuses it does not
	/// list keep whatever the prefab set.
	/// </summary>
	public UISprite mdlSprite;
	public UISprite mdlCancelSprite;
	public UISprite mdlBtnBack;

	#region 単発ボタン
	/// <summary>
	/// The once, multi and single buttons share one pattern. The Icon sprite is set per gacha type
	/// and hidden for ITEM. The Num label holds the price and is hidden while a discount panel
	/// replaces it. The Shadow object is activated by CheckGachaEnable when the user cannot pay.
	/// </summary>
	public UISprite btnOnceIcon;
	public UILabel btnOnceNum;
	public GameObject btnOnceShadow;
	#endregion

	#region 複数ボタン
	public UISprite btnMultiIcon;
	public UILabel btnMultiNum;
	public GameObject btnMultiShadow;
	#endregion

	#region シングルボタン
	public UISprite btnSingleIcon;
	public UILabel btnSingleNum;
	public UISprite btnSingleButton;
	public GameObject btnSingleShadow;
	#endregion

	#region フレンドのマルチボタン
	/// <summary>
	/// Shows the multi draw count: the clamped free count for FREE and multipleCount for COIN and
	/// ITEM; TICKET does not touch it.
	/// </summary>
	public UILabel btnFriendMultiButtonLabel;
	#endregion

	#region フレンドのシングルボタン
	//ガチャ中表示
	public GameObject singleGacha;
	//フレンドガチャ中表示
	public GameObject multiGacha;

	#endregion

	#region Material
	//背景のマテリアル
	public UITexture texOnce;
	/// <summary>
	/// texOnce gets a material in SetModalColor for FRIEND and RARE groups. texSingle gets one for
	/// EVENT groups, and again in SetButtonLayout when a FREE gacha falls back to a single draw.
	/// </summary>
	public UITexture texSingle;
	//背景(blue)
	public Material matBackBlue;
	//背景(pink)
	public Material matBackPink;
	//背景(green)
	public Material matBackGreen;
	#endregion

	//確率にプラスで表示されるBallon
	public GameObject objSRBallon;
	//ガチャのレアリティのスプライト
	public UISprite spRarity;

	/// <summary>
	/// Each discount group is an object made visible while a sale applies, plus four labels.
	/// Effective is written by RewriteEffectiveLabel, Count holds the draws per purchase, Quantity
	/// the sale price and LastCount the sale draws left.
	/// </summary>
	[Header("discount info")]
	//discount情報
	//ワンガチャ
	public GameObject objDiscountInfoOne;
	public UILabel lblDiscountInfoOneEffective;
	public UILabel lblDiscountInfoOneCount;
	public UILabel lblDiscountInfoOneQuantity;
	public UILabel lblDiscountInfoOneLastCount;
	//マルチガチャ
	public GameObject objDiscountInfoMulti;
	public UILabel lblDiscountInfoMultiEffective;
	public UILabel lblDiscountInfoMultiCount;
	public UILabel lblDiscountInfoMultiQuantity;
	public UILabel lblDiscountInfoMultiLastCount;
	//シングルガチャ
	public GameObject objDiscountInfoSingle;
	public UILabel lblDiscountInfoSingleEffective;
	public UILabel lblDiscountInfoSingleCount;
	public UILabel lblDiscountInfoSingleQuantity;
	public UILabel lblDiscountInfoSingleLastCount;

	/// <summary>
	/// Filled only for ITEM gachas, where the item id and its amount replace the icon-and-text
	/// price.
	/// </summary>
	[Header("item data")]
	//アイテム情報
	public ItemDataComponent headItemDataComponent;
	public ItemDataComponent onceItemDataComponent;
	public ItemDataComponent multiItemDataComponent;
	public ItemDataComponent singleItemDataComponent;

	#region Position
	/// <summary>
	/// 金額アイコンのトランスフォーム(シングル)
	/// </summary>
	[Header("positioning")]
	[SerializeField]
	private Transform trIconSingle;

	/// <summary>
	/// バツ印のトランスフォーム(シングル)
	/// </summary>
	[SerializeField]
	private Transform trCrossSingle;

	/// <summary>
	/// 金額アイコンのトランスフォーム(複数)
	/// </summary>
	[SerializeField]
	private Transform trIconMulti;

	/// <summary>
	/// バツ印のトランスフォーム(複数)
	/// </summary>
	[SerializeField]
	private Transform trCrossMulti;

	/// <summary>
	/// アイコンのX座標(デフォルト)
	/// </summary>
	[SerializeField]
	private float iconDefaultPosX = -80.0f;

	/// <summary>
	/// アイコンのX座標(割引中)
	/// </summary>
	[SerializeField]
	private float iconDiscountPosX = -120.0f;

	/// <summary>
	/// バツ印のX座標(デフォルト)
	/// </summary>
	[SerializeField]
	private float crossDefaultPosX = -35.0f;

	/// <summary>
	/// バツ印のX座標(割引中)
	/// </summary>
	[SerializeField]
	private float crossDiscountPosX = -75.0f;

	/// <summary>
	/// フレンドのマルチガチャの値段部分の座標(デフォルト)
	/// </summary>
	[SerializeField]
	private int friendMultiPriceDefaultPosX = 130;

	#endregion
	#endregion

	/// <summary>
	/// Set in Init from the display option and read by every layout step and button callback.
	/// </summary>
	GachaData gachaData;

	/// <summary>
	/// 所持数
	/// </summary>
	int haveCount;

	/// <summary>
	/// Caller's callback, run only after the player presses DONE on the confirm dialog, with the
	/// gacha and 0 for a single draw or 1 for a multiple draw.
	/// </summary>
	System.Action<GachaData, int> selectAction;

	static System.Action<ModalDisplayOption> adr;

	static System.Action<ModalDisplayOption> ads;
	#endregion Field
	//----------------------------------

	//----------------------------------
	//定数・初期化
	#region Initialize 

	public string formatPriceUnit = "所持:{0}";
	/// <summary>
	/// Both formats are public, so values set in the Inspector replace these defaults. The
	/// userHaving pattern groups thousands, e.g. 12345 shows as 12,345 in a culture using commas.
	/// </summary>
	public string formatUserHaving = "{0:#,0}";


	#endregion Initialize
	//----------------------------------

	//----------------------------------
	//ViewAction
	#region ViewAction

	protected override void ViewActionWillApper()
	{
		// Init runs before the base call so the modal's labels, sprites and button handlers are in
		// place before the base appearance step.
		Init();
		base.ViewActionWillApper();
	}

	#endregion ViewAction
	//----------------------------------

	//----------------------------------
	//Private
	#region Private
	/// <summary>
	/// 初期化
	/// </summary>
	private void Init()
	{
		// The modal's display option supplies gachaData and selectAction afresh each time the
		// modal appears.
		var option = GetOption<GachaCheckModalDisplayOption>();
		gachaData = option.gachaData;
		selectAction = option.selectAction;

		// With no gachaData the layout is skipped and the prefab's defaults stay, but the button
		// handlers below are still registered.
		if (gachaData != null)
		{
			haveCount = gachaData.haveCount;
			//情報更新
			InitGachaCheckModal();
		}

		//各ボタンハンドラの登録
		onceGachaButton.BtnInit(SelectSingleGacha);
		// The once and single buttons both map to SelectSingleGacha, so both request a single
		// draw; only the multi button requests a multiple one.
		multipleGachaButton.BtnInit(SelectMultiGacha);
		singleGachaButton.BtnInit(SelectSingleGacha);
		closeGachaButton.BtnInit(CloseGacha);
	}

	/// <summary>
	/// ガチャチェックモーダルの初期化
	/// </summary>
	private void InitGachaCheckModal()
	{
		// Order matters. SetSaleInfo runs after SetButtonLayout because it hides the price labels
		// that layout has just written and moves the icons it placed. CheckGachaEnable runs last,
		// as it only adds shadows.
		BaseGachaData baseGachaData = gachaData.baseGachaData;

		//mdlの色設定
		SetModalColor();

		//Banner
		if (bannerImage != null)
		{
			bannerImage.LoadGachaImage(baseGachaData.gachaModalBannerId);
		}

		//ボタンの情報を含めたレイアウトさせる
		SetButtonLayout();

		//割引情報
		SetSaleInfo();

		//レアリティ情報
		SetRarityInfo();

		//ガチャのボタンチェック
		CheckGachaEnable();

		// haveCount is the balance copied in Init, so this label does not follow changes made
		// while the modal is open.
		UtilComponent.SetLabel(userHaving, string.Format(formatUserHaving, haveCount));
	}

	/// <summary>
	/// mdluiの色の設定
	/// </summary>
	private void SetModalColor()
	{
		// The group is looked up by the gacha's group id in the cached master data. The status
		// decides the colors, and statuses other than FRIEND, RARE and EVENT change nothing.
		MstGachaGroupData gachaGroupData = Cache.mst.gachaGroup[gachaData.baseGachaData.gachaGroupId];
		switch (gachaGroupData.status)
		{
			case APP_DEFINE.GACHA.GACHA_STATUS.FRIEND:
				UtilComponent.SetSprite(mdlSprite, "mdl_back_blue");
				UtilComponent.SetSprite(mdlCancelSprite, "mdl_btn_cancel_blue");
				UtilComponent.SetSprite(mdlBtnBack, APP_DEFINE.COLOR.colorGachaFriend);
				//Texture
				UtilComponent.SetTexture(texOnce, matBackGreen);
				break;
			case APP_DEFINE.GACHA.GACHA_STATUS.RARE:
				UtilComponent.SetSprite(mdlSprite, "mdl_back_pink");
				UtilComponent.SetSprite(mdlCancelSprite, "mdl_btn_cancel_pink");
				UtilComponent.SetSprite(mdlBtnBack, APP_DEFINE.COLOR.colorGachaRare);
				//Texture
				UtilComponent.SetTexture(texOnce, matBackPink);
				break;
			// EVENT sets the material on texSingle, while FRIEND and RARE set it on texOnce.
			case APP_DEFINE.GACHA.GACHA_STATUS.EVENT:
				UtilComponent.SetSprite(mdlSprite, "mdl_back_skyblue");
				UtilComponent.SetSprite(mdlCancelSprite, "mdl_btn_cancel_skyblue");
				UtilComponent.SetSprite(mdlBtnBack, APP_DEFINE.COLOR.colorGachaEvent);
				//Texture
				UtilComponent.SetTexture(texSingle, matBackBlue);
				break;
		}
	}

	/// <summary>
	/// ガチャボタンのレイアウトの変更
	/// </summary>
	private void SetButtonLayout()
	{

		BaseGachaData baseGachaData = gachaData.baseGachaData;
		string iconSpriteName = string.Empty;
		string priceLabelText = string.Empty;
		string multiPriceLabelText = string.Empty;
		string singlePriceLabelText = string.Empty;
		string gachaPriceUnitText = string.Empty;
		bool isSingle = false;
		bool isMulti = false;


		// Each case picks the price icon, the three price texts, the balance caption and the arrow
		// color, and sets isSingle or isMulti to choose which button set is shown. A type outside
		// these four leaves both flags false.
		switch (baseGachaData.gachaType)
		{

			case APP_DEFINE.GACHA.GACHA_TYPE.FREE:

				// Integer division gives how many draws the balance covers, so coin must be
				// non-zero here; for example, haveCount 250 and coin 20 give 12, clamped to 10.
				int drawCount = haveCount / baseGachaData.coin;
				if (MAX_FREE_COUNT < drawCount)
				{
					drawCount = MAX_FREE_COUNT;
				}
				// At one draw or fewer, including zero when the balance is below one coin, the
				// single layout is used with the green background; e.g. haveCount 30 and coin 20
				// give 1.
				if (drawCount <= MIN_FREE_COUNT)
				{
					isSingle = true;
					texSingle.material = matBackGreen;
				}
				else
				{
					isMulti = true;

				}

				iconSpriteName = "icon_friend";
				priceLabelText = string.Format(APP_DEFINE.GACHA.unitFreePrice, baseGachaData.coin);
				// The multi price is the cost of the clamped draw count, e.g. coin 20 and
				// drawCount 10 give 200, while the single price is one draw's cost.
				multiPriceLabelText = string.Format(APP_DEFINE.GACHA.unitFreePrice, baseGachaData.coin * drawCount);
				singlePriceLabelText = string.Format(APP_DEFINE.GACHA.unitFreePrice, baseGachaData.coin * MIN_FREE_COUNT);
				gachaPriceUnitText = string.Format(formatPriceUnit, MESSAGE_DEFINE.ITEM.GACHA_PT_NAME);

				arrowIcon.color = APP_DEFINE.COLOR.colorGachaArrowGreen;
				userHaving.color = APP_DEFINE.COLOR.colorGachaArrowGreen;


				//ボタンに表示される文字列の調整
				UtilComponent.SetLabel(btnFriendMultiButtonLabel, string.Format("{0}人選考する", drawCount));

				//アイコンと値段テキストの間隔を調整
				Vector3 multiPriceLabelTv = btnMultiNum.transform.localPosition;
				// Only the x of the multi price label moves, to friendMultiPriceDefaultPosX; y is
				// kept and z is set to 0 by the two-argument Vector3.
				btnMultiNum.transform.localPosition = new Vector3(
					friendMultiPriceDefaultPosX,
					multiPriceLabelTv.y
				);

				break;

			case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
				// COIN gachas always show the multi layout, priced from coin for one draw and
				// multipleCoin for the multiple draw.
				isMulti = true;

				iconSpriteName = "icon_stella";
				priceLabelText = string.Format(APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.coin);
				multiPriceLabelText = string.Format(APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.multipleCoin);
				singlePriceLabelText = string.Format(APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.coin);
				gachaPriceUnitText = string.Format(formatPriceUnit, MESSAGE_DEFINE.ITEM.MELODY_STAR_NAME);

				arrowIcon.color = APP_DEFINE.COLOR.colorGachaArrowRed;
				userHaving.color = APP_DEFINE.COLOR.colorGachaArrowRed;

				//ボタンに表示される文字列の調整
				UtilComponent.SetLabel(btnFriendMultiButtonLabel, string.Format("{0}人選考する", baseGachaData.multipleCount));

				break;

			case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
				// TICKET gachas always show the single layout.
				isSingle = true;

				iconSpriteName = "icon_ticket";
				priceLabelText = string.Format(APP_DEFINE.GACHA.unitTicketPrice, baseGachaData.coin);
				multiPriceLabelText = string.Format(APP_DEFINE.GACHA.unitTicketPrice, baseGachaData.multipleCoin);
				singlePriceLabelText = string.Format(APP_DEFINE.GACHA.unitTicketPrice, baseGachaData.coin);
				gachaPriceUnitText = string.Format(formatPriceUnit, MESSAGE_DEFINE.ITEM.TICKET);

				arrowIcon.color = APP_DEFINE.COLOR.colorGachaArrowBlue;
				userHaving.color = APP_DEFINE.COLOR.colorGachaArrowBlue;

				break;

			//ガチャアイテムでの表示
			case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
				BaseGachaData itemData = gachaData.baseGachaData;
				// An ITEM gacha with a multipleCoin of zero shows only the single layout; any
				// other multipleCoin value shows the multi layout.
				if (itemData.multipleCoin == 0)
				{
					isSingle = true;
				}
				else
				{
					isMulti = true;
				}

				// For items the sprite icons are hidden, and the ItemDataComponents below show the
				// item itself with the coin or multipleCoin amount instead.
				UtilComponent.SetActive(UnitIcon, false);
				UtilComponent.SetActive(btnOnceIcon, false);
				UtilComponent.SetActive(btnMultiIcon, false);
				UtilComponent.SetActive(btnSingleIcon, false);

				arrowIcon.color = APP_DEFINE.COLOR.colorGachaEvent;
				userHaving.color = APP_DEFINE.COLOR.colorGachaEvent;

				//ガチャ情報アイコンにあるアイテムアイコン部分
				headItemDataComponent.SetItemData(itemData.dropType, itemData.itemId, itemData.coin);
				//単発ガチャボタンのアイテムアイコンの値段部分
				onceItemDataComponent.SetItemData(itemData.dropType, itemData.itemId, itemData.coin);
				//複数ガチャボタンのアイテムアイコンの値段部分
				multiItemDataComponent.SetItemData(itemData.dropType, itemData.itemId, itemData.multipleCoin);
				//シングルガチャボタンのアイテムアイコンの値段部分
				singleItemDataComponent.SetItemData(itemData.dropType, itemData.itemId, itemData.coin);

				//ボタンに表示される文字列の調整
				UtilComponent.SetLabel(btnFriendMultiButtonLabel, string.Format("{0}人選考する", itemData.multipleCount));

				break;
		}

		//表示制御の調整
		UtilComponent.SetActive(singleGacha, isSingle);
		// Exactly one of singleGacha and multiGacha is shown for the four listed types.
		UtilComponent.SetActive(multiGacha, isMulti);

		//アイコン
		UtilComponent.SetSprite(UnitIcon, iconSpriteName);
		UtilComponent.SetSprite(btnOnceIcon, iconSpriteName);
		UtilComponent.SetSprite(btnMultiIcon, iconSpriteName);
		UtilComponent.SetSprite(btnSingleIcon, iconSpriteName);

		//アイテム以外
		if (baseGachaData.gachaType != APP_DEFINE.GACHA.GACHA_TYPE.ITEM)
		{
			//テキスト
			UtilComponent.SetLabel(btnOnceNum, priceLabelText);
			// Price texts are written only for non-ITEM types, since ITEM prices are shown through
			// the ItemDataComponents.
			UtilComponent.SetLabel(btnMultiNum, multiPriceLabelText);
			UtilComponent.SetLabel(btnSingleNum, singlePriceLabelText);
			UtilComponent.SetLabel(gachaPriceUnit, gachaPriceUnitText);
		}
	}

	/// <summary>
	/// 割引情報
	/// </summary>
	private void SetSaleInfo()
	{
		BaseGachaData baseGachaData = gachaData.baseGachaData;

		// Gachas whose drop type is GACHA_TICKET leave here, so neither the discount panels nor
		// SetPosition are applied and the icons keep their prefab positions.
		if (baseGachaData.dropType == APP_DEFINE.DROP_TYPE.GACHA_TICKET)
		{
			//本来はガチャチケットでここが行われる
			//そのまますり抜けるのは不味いので一応抜ける・・・
			return;
		}

		//ONCE情報
		var isDiscountSingle = gachaData.onceCount < baseGachaData.firstSaleCount;
		// A first-draw sale applies while fewer single draws have been made than firstSaleCount
		// allows. Its panels replace the price labels of both the once and the single button.
		if (isDiscountSingle)
		{
			UtilComponent.SetActive(objDiscountInfoOne, true);
			UtilComponent.SetActive(btnOnceNum.gameObject, false);

			// The count label always shows 1, as the first-draw sale is for one draw at
			// firstSaleCoin.
			UtilComponent.SetLabel(lblDiscountInfoOneCount, string.Format(APP_DEFINE.GACHA.unitCount, 1));
			UtilComponent.SetLabel(lblDiscountInfoOneQuantity, string.Format(APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.firstSaleCoin));

			// Draws still sold at the sale price: e.g. firstSaleCount 3 and onceCount 1 leave 2.
			int lastCount = baseGachaData.firstSaleCount - gachaData.onceCount;
			UtilComponent.SetLabel(lblDiscountInfoOneLastCount, lastCount.ToString());

			RewriteEffectiveLabel(
				lblDiscountInfoOneEffective,
				UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(baseGachaData.firstSaleType),
				baseGachaData.firstSaleCount
				);

			//Single
			UtilComponent.SetActive(objDiscountInfoSingle, true);
			UtilComponent.SetActive(btnSingleNum.gameObject, false);

			UtilComponent.SetLabel(lblDiscountInfoSingleCount, string.Format(APP_DEFINE.GACHA.unitCount, 1));
			UtilComponent.SetLabel(lblDiscountInfoSingleQuantity, string.Format(APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.firstSaleCoin));

			lastCount = baseGachaData.firstSaleCount - gachaData.onceCount;
			UtilComponent.SetLabel(lblDiscountInfoSingleLastCount, lastCount.ToString());

			RewriteEffectiveLabel(
				lblDiscountInfoSingleEffective,
				UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(baseGachaData.firstSaleType),
				baseGachaData.firstSaleCount
				);
		}

		//MULTIPLE情報
		var isDiscountMulti = gachaData.multipleCount < baseGachaData.multipleSaleCount;
		// A multi sale applies while gachaData.multipleCount is below multipleSaleCount. The count
		// label shows the base data's multipleCount and the price shows multipleSaleCoin.
		if (isDiscountMulti)
		{
			UtilComponent.SetActive(objDiscountInfoMulti, true);
			UtilComponent.SetActive(btnMultiNum.gameObject, false);

			UtilComponent.SetLabel(lblDiscountInfoMultiCount, string.Format(APP_DEFINE.GACHA.unitCount, baseGachaData.multipleCount));
			UtilComponent.SetLabel(lblDiscountInfoMultiQuantity, string.Format(APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.multipleSaleCoin));
			int lastCount = baseGachaData.multipleSaleCount - gachaData.multipleCount;
			UtilComponent.SetLabel(lblDiscountInfoMultiLastCount, lastCount.ToString());

			RewriteEffectiveLabel(
				lblDiscountInfoMultiEffective,
				UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(baseGachaData.multipleSaleType),
				baseGachaData.multipleSaleCount
				);
		}

		// Called after both checks so the icons and crosses of each price row move to fit
		// whichever discount panel is shown.
		SetPosition(isDiscountSingle, isDiscountMulti);
	}

	/// <summary>
	/// オプションを踏まえて座標を調整
	/// </summary>
	private void SetPosition(bool isDiscountSingle, bool isDiscountMulti)
	{
		// Each row picks its x from its own flag. With the default field values and a first-draw
		// sale only, the single icon goes to -120 and its cross to -75, while the multi row stays
		// at -80 and -35.
		var iconSingleX = isDiscountSingle ? iconDiscountPosX : iconDefaultPosX;
		var iconMultiX = isDiscountMulti ? iconDiscountPosX : iconDefaultPosX;
		if (trIconSingle != null)
		{
			var tv = trIconSingle.localPosition;
			// Only x changes; y is kept and z becomes 0. Transforms left unassigned are skipped.
			trIconSingle.localPosition = new Vector3(iconSingleX, tv.y);
		}
		if (trIconMulti != null)
		{
			var tv = trIconMulti.localPosition;
			trIconMulti.localPosition = new Vector3(iconMultiX, tv.y);
		}

		var crossSingleX = isDiscountSingle ? crossDiscountPosX : crossDefaultPosX;
		var crossMultiX = isDiscountMulti ? crossDiscountPosX : crossDefaultPosX;
		if (trCrossSingle != null)
		{
			var tv = trCrossSingle.localPosition;
			trCrossSingle.localPosition = new Vector3(crossSingleX, tv.y);
		}
		if (trCrossMulti != null)
		{
			var tv = trCrossMulti.localPosition;
			trCrossMulti.localPosition = new Vector3(crossMultiX, tv.y);
		}

	}

	/// <summary>
	/// レアリティ情報
	/// </summary>
	private void SetRarityInfo()
	{
		// The balloon is hidden first so it stays hidden unless the rarity check below passes.
		UtilComponent.SetActive(objSRBallon, false);

		BaseGachaData baseGachaData = gachaData.baseGachaData;
		// Only viewRareId values of 4 and above show the balloon; the id is then looked up in the
		// cached rarity master data.
		if (4 <= baseGachaData.viewRareId)
		{
			MstCharaRareData rareMstData = Cache.mst.charaRare[baseGachaData.viewRareId];

			UtilComponent.SetActive(objSRBallon, true);
			// Rare values other than SR and SSR still show the balloon but leave spRarity's sprite
			// as it was.
			switch (UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.RARE>(rareMstData.rareValue))
			{
				case APP_DEFINE.CARD.RARE.SR:
					UtilComponent.SetSprite(spRarity, "icon_sr");
					break;
				case APP_DEFINE.CARD.RARE.SSR:
					UtilComponent.SetSprite(spRarity, "icon_ssr");
					break;
			}
		}
	}

	/// <summary>
	/// シングルガチャの実行
	/// </summary>
	private void SelectSingleGacha()
	{
		// 0 here, and 1 in SelectMultiGacha, are the draw flags passed on to selectAction.
		SelectGachaData(0);
	}

	/// <summary>
	/// マルチガチャの実行
	/// </summary>
	private void SelectMultiGacha()
	{
		SelectGachaData(1);
	}

	/// <summary>
	/// ガチャのデータを再生する
	/// </summary>
	/// <param name="isMultiple"></param> 
	private void SelectGachaData(int isMultiple)
	{
		// Opens a second, two-button modal asking the player to confirm; nothing is drawn until
		// its DONE button runs selectAction.
		ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD, false);
		option.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;

		string type = string.Empty;
		int drawCount = 1;
		switch (gachaData.baseGachaData.gachaType)
		{
			case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
				type = MESSAGE_DEFINE.ITEM.GACHA_PT_NAME;
				break;
			case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
				type = MESSAGE_DEFINE.ITEM.MELODY_STAR_NAME;
				break;
			case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
				type = MESSAGE_DEFINE.ITEM.TICKET;
				break;
		} 

		if (isMultiple == 1)
		{
			//10人選考のみ使用したポイント数によって引ける回数が変わる
			if (gachaData.baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE)
			{
				// Same clamp as in SetButtonLayout, so a FREE multiple draw asks for the count
				// shown on the button, e.g. haveCount 250 and coin 20 give 10.
				drawCount = haveCount / gachaData.baseGachaData.coin;

				if (MAX_FREE_COUNT < drawCount)
				{
					drawCount = MAX_FREE_COUNT;
				}
			}
			else
			{
				// Other types use the fixed multipleCount; a single draw keeps drawCount 1.
				drawCount = gachaData.baseGachaData.multipleCount;
			}
		}

		option.option["message"] = string.Format(MESSAGE_DEFINE.GACHA.SELECT_GACHA_WARNING_FORMAT, type, drawCount);
		option.action[BTN_TYPE.DONE] =
			new ModalBtnOption(
				MESSAGE_DEFINE.BUTTON.DONE,
				APP_DEFINE.SE_ID.DONE,
				(_modalDispopt) =>
				{
					// isMultiple is captured from this call, while gachaData is read from the
					// field when DONE is pressed.
					selectAction(gachaData, isMultiple);
				}
			);
		AppMgrs.scene.ShowModal(option, true, true);
	}

	private void CloseGacha()
	{
		HideModal();
	}

	//不足しているという演出
	public void ShortCoin()
	{
		// Public entry for the shortage feedback: plays the DONE sound, then shows a one-message
		// modal whose text depends on the gacha type.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		BaseGachaData baseGachaData = gachaData.baseGachaData;
		MstGachaGroupData gachaGroupData = Cache.mst.gachaGroup[baseGachaData.gachaGroupId];

		ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);

		string message = string.Empty;
		switch (baseGachaData.gachaType)
		{
			case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
				// Only COIN gachas replace the plain message modal with a two-button one offering
				// a purchase: YES starts the purchase flow and NO hides the modal.
				option = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD, false);
				option.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;
				message = MESSAGE_DEFINE.CHARA.SHORT_STELLA_MESSAGE;
				option.action[BTN_TYPE.DONE] =
				new ModalBtnOption(
					MESSAGE_DEFINE.BUTTON.YES,
					APP_DEFINE.SE_ID.DONE,
					(ModalDisplayOption modalBtnOpt) =>
					{
						AppMgrs.purchase.PurchaseStart();
					}
				);
				option.action[BTN_TYPE.CANCEL] =
				new ModalBtnOption(
					MESSAGE_DEFINE.BUTTON.NO,
					APP_DEFINE.SE_ID.CANCEL,
					(ModalDisplayOption modalBtnOpt) =>
					{
						AppMgrs.scene.HideModal();
					}
				);
				break;
			case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
				message = MESSAGE_DEFINE.CHARA.SHORT_FRIENDPT_MESSAGE;
				break;
			case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
				message = MESSAGE_DEFINE.CHARA.SHORT_TICKET_MESSAGE;
				break;
			case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
				message = MESSAGE_DEFINE.CHARA.SHORT_ITEM_MESSAGE;
				break;
		}

		option.option["message"] = message;
		AppMgrs.scene.ShowModal(option, false, true);
	}

	//各ボタンのチェック
	private void CheckGachaEnable()
	{
		// Shadows are only turned on here, never off. The price compared is the sale price while a
		// sale still applies, and the regular price otherwise.
		BaseGachaData baseGachaData = gachaData.baseGachaData;

		//OneVaule
		if (gachaData.onceCount < baseGachaData.firstSaleCount)
		{
			// e.g. firstSaleCount 1, onceCount 0, firstSaleCoin 50 and haveCount 40: the sale
			// applies, and both the once and single shadows are shown.
			if (haveCount < baseGachaData.firstSaleCoin)
			{
				UtilComponent.SetActive(btnOnceShadow, true);
				UtilComponent.SetActive(btnSingleShadow, true);
			}
		}
		else
		{
			if (haveCount < baseGachaData.coin)
			{
				UtilComponent.SetActive(btnOnceShadow, true);
				UtilComponent.SetActive(btnSingleShadow, true);
			}
		}

		//MultiVaule
		if (gachaData.multipleCount < baseGachaData.multipleSaleCount)
		{
			if (haveCount < baseGachaData.multipleSaleCoin)
			{
				// FREE gachas never get the multi shadow: returning here ends the method, since
				// this is its last check.
				if (baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE)
				{
					return;
				}
				UtilComponent.SetActive(btnMultiShadow, true);
			}
		}
		else
		{
			if (haveCount < baseGachaData.multipleCoin)
			{
				if (baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE)
				{
					return;
				}
				UtilComponent.SetActive(btnMultiShadow, true);
			}
		}
	}

	//discountのラベルの調整
	private void RewriteEffectiveLabel(UILabel label, APP_DEFINE.GACHA.GACHA_SALE_TYPE saleType, int saleCount)
	{
		// A FRAME sale limited to one draw gets the dedicated first-draw text. Other sale types
		// and counts fill GACHA_TYPE_FORMAT's entry for the sale type with saleCount.
		if (saleType == APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME && saleCount == 1)
		{
			UtilComponent.SetLabel(label, MESSAGE_DEFINE.GACHA.GACHA_ONCE_FIRST);
		}
		else
		{
			UtilComponent.SetLabel(label, string.Format(MESSAGE_DEFINE.GACHA.GACHA_TYPE_FORMAT[saleType], saleCount));
		}
	}
	#endregion Private
	//----------------------------------
}
