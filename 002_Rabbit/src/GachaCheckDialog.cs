/*
 * Shows a confirmation modal for a gacha draw and hands the chosen draw back through decideAction.
 * SetData stores the GachaData. When the view appears, Init reads it to set the modal colours, the
 * button layout, the discount or limit panels, the guaranteed-rarity balloon, the shortage shadows
 * and the holding label, and then wires the four buttons. A process counter, read through
 * isProcess, blocks selection. It is raised on appear and released when the open slide animation
 * ends, then raised again on each selection and released by the button pressed in the confirmation
 * dialog that follows. ShortageCoin and ShortageMultipleCoin show a shortage message using the
 * amounts CheckGachaEnable worked out, and then hide the modal.
 */
using System.Collections;
using UnityEngine;

public class GachaCheckDialog : BaseDialogController
{
	/// <summary>
	/// The once and single buttons both route to SelectSingleGacha; which one the user sees depends
	/// on whether singleGacha or multiGacha is activated in SetButtonLayout.
	/// </summary>
	public ButtonComponent	onceGachaButton;
	public ButtonComponent	multipleGachaButton;
	public ButtonComponent	singleGachaButton;
	public ButtonComponent	closeGachaButton;
	public UILabel			gachaPriceUnit;
	public UISprite			UnitIcon;
	public UISprite			arrowIcon;
	public UILabel			userHaving;
	public UISprite			mdlSprite;
	public UISprite			mdlCancelSprite;
	public UISprite			mdlBtnBack;

	//ボタンすべて表示する際の変数
	public UISprite			btnOnceIcon;
	/// <summary>
	/// Price label for the once button; SetSaleInfo deactivates it when a discount or limit panel
	/// takes its place.
	/// </summary>
	public UILabel			btnOnceNum;
	public GameObject		btnOnceShadow;

	public UISprite			btnMultiIcon;
	public UILabel			btnMultiNum;
	public GameObject		btnMultiShadow;

	public UISprite			btnSingleIcon;
	public UILabel			btnSingleNum;
	public UISprite			btnSingleButton;
	public GameObject		btnSingleShadow;

	//友情ガチャの1回もしくは10回ガチャをする際のボタンLabel
	public UILabel			btnFriendMultiButtonLabel;
	public UILabel			btnFriendOneButtonLabel;
	public UILabel			btnFriendSingleButtonLabel;

	//1回ガチャのボタンのみにするもの
	public GameObject		singleGacha;
	//ガチャチョイスのボタン２つにするもの
	public GameObject		multiGacha;
	//ガチャ回数のマテリアル入れ替え
	public UITexture		texOnce;
	/// <summary>
	/// Material target for the single-only layout; the EVENT colour and the low-count friend-point
	/// case both write to it.
	/// </summary>
	public UITexture		texSingle;
	public Material			matBackBlue;
	public Material			matBackPink;
	public Material			matBackGreen;
	public Material			matBackSet;

	//SR以上確定
	public GameObject		objSRBallon;
	/// <summary>
	/// Balloon text is set only when SetRarityInfo finds a guaranteed rarity id; otherwise the
	/// whole balloon stays inactive.
	/// </summary>
	public UILabel			lblSRBallon;
	public UISprite			spRarity;
	public UIGrid			grid;

	//割引情報
	[Header("discount info")]
	public GameObject objDiscountInfoOne;
	/// <summary>
	/// Each of the once, multi and single discount panels has the same five labels: effective text,
	/// draw count, price, remaining count and limit text.
	/// </summary>
	public UILabel   lblDiscountInfoOneEffective;
	public UILabel   lblDiscountInfoOneCount;
	public UILabel   lblDiscountInfoOneQuantity;
	public UILabel   lblDiscountInfoOneLastCount;
	public UILabel   lblDiscountInfoOneLimit;

	public GameObject objDiscountInfoMulti;
	public UILabel   lblDiscountInfoMultiEffective;
	public UILabel   lblDiscountInfoMultiCount;
	public UILabel   lblDiscountInfoMultiQuantity;
	public UILabel   lblDiscountInfoMultiLastCount;
	public UILabel   lblDiscountInfoMultiLimit;

	public GameObject objDiscountInfoSingle;
	public UILabel   lblDiscountInfoSingleEffective;
	public UILabel   lblDiscountInfoSingleCount;
	public UILabel   lblDiscountInfoSingleQuantity;
	public UILabel   lblDiscountInfoSingleLastCount;
	public UILabel   lblDiscountInfoSingleLimit;

	//ItemGacha用
	[Header("item data")]
	public ItemDataComponent	headItemDataComponent;
	/// <summary>
	/// Item icons with counts used by ITEM gachas in place of the numeric price labels; the coin
	/// types only toggle their visibility.
	/// </summary>
	public ItemDataComponent	onceItemDataComponent;
	public ItemDataComponent	multiItemDataComponent;
	public ItemDataComponent	singleItemDataComponent;

	//割引時の位置調整用
	[Header("positioning")]
	[SerializeField] Transform	trIconSingle;
	/// <summary>
	/// Optional transforms moved by SetPosition; any left unassigned are skipped by its null
	/// checks.
	/// </summary>
	[SerializeField] Transform	trCrossSingle;
	[SerializeField] Transform	trIconMulti;
	[SerializeField] Transform	trCrossMulti;

	/// <summary>
	/// Format for the holding count on non-coin gachas; "#,0" groups thousands, so 12345 shows as
	/// 12,345 under a culture that uses commas.
	/// </summary>
	public	string	formatUserHaving	= "{0:#,0}";
	/// <summary>
	/// When a discount or limit panel is shown, the icon moves from -80 to -120 and the cross from
	/// -35 to -75, a 40-unit shift left for both.
	/// </summary>
	[SerializeField] float		iconDefaultPosX		= -80.0f;
	[SerializeField] float		iconDiscountPosX	= -120.0f;
	[SerializeField] float		crossDefaultPosX	= -35.0f;
	[SerializeField] float		crossDiscountPosX	= -75.0f;
	/// <summary>
	/// X position given to the multi price label for friend-point gachas; the y is kept and z
	/// becomes 0.
	/// </summary>
	[SerializeField] int		friendMultiPriceDefaultPosX	= 130;

	private GachaData gachaData;
	/// <summary>
	/// Amount of the draw resource the user holds, copied from gachaData; CheckGachaEnable uses
	/// paid coin instead for ONLY_PAID_COIN.
	/// </summary>
	private int haveCount;
	/// <summary>
	/// Friend-point draws are capped at 10 per multi press, and a computed count of 1 or less
	/// switches to the single-button layout.
	/// </summary>
	private const int MIN_FREE_COUNT = 1;
	private const int MAX_FREE_COUNT = 10;
	/// <summary>
	/// Deficits written only by CheckGachaEnable when the user is short; otherwise they keep the
	/// int default of 0, and ShortCoin shows whatever value they hold.
	/// </summary>
	private int shortageCoin;
	private int shortageMultipleCoin;

	/// ダイアログサイズが変更される場合はオーバーライドして渡す
	public override string  Path { get { return "Prefabs/Dialog/Gacha/GachaCheckDialog"; } }

	// arguments
	public override DialogController	SetData( params object[] args )
	{
		// The first argument must be the GachaData; Init skips modal setup when it is null, but
		// the selection and shortage paths read it without a check.
		this.gachaData	= GetArgs<GachaData>( 0, args );
		return this;
	}

	protected override void ViewActionWillApper()
	{
		// Init runs before the base appearance step, so the layout and labels are in place before
		// the base class continues.
		Init();
		base.ViewActionWillApper();

		// This increment is paired with the decrement in WaitAnimationCoroutine, so
		// SelectGachaData ignores presses while the modal slides in.
		ProcessIncrement();
		this.StartCoroutine( WaitAnimationCoroutine() );
	}

	//アニメーション待機
	private IEnumerator WaitAnimationCoroutine()
	{
		// Polls once per frame, reading the first clip on animator layer 0; it assumes that layer
		// has a clip playing, because an empty clip array makes the [0] index throw.
		while ( true )
		{
			AnimatorClipInfo	info	= myAnimator.GetCurrentAnimatorClipInfo(0)[0];
			
			if ( info.clip.name == "ModalOpenSlide" )
			{
				// normalizedTime reaches 1.0 when one full play of ModalOpenSlide has finished;
				// only then is the lock released and the loop ended, so if that clip never plays
				// the lock stays held.
				if ( myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f )
				{
					ProcessDecrement();
					break;
				}
			}

			yield return null;
		}
	}

	/// <summary>
	/// Sets up display state from gachaData and then binds the buttons; the binding happens even
	/// when gachaData is null.
	/// </summary>
	private void Init()
	{
		this.haveCount	= gachaData != null ? gachaData.haveCount : 0;
		
		//ガチャ情報からモーダルの表示情報を設定
		if(gachaData != null)
		{
			InitGachaCheckModal();
		}

		this.onceGachaButton.BtnInit( this.SelectSingleGacha, ButtonComponent.Trigger.OnClick );
		this.multipleGachaButton.BtnInit( this.SelectMultiGacha, ButtonComponent.Trigger.OnClick );
		this.singleGachaButton.BtnInit( this.SelectSingleGacha, ButtonComponent.Trigger.OnClick );
		this.closeGachaButton.BtnInit( this.CloseGacha, ButtonComponent.Trigger.OnClick );
	}

	/// <summary>
	/// ガチャ確認モーダルの表示を初期化する
	/// </summary>
	private void InitGachaCheckModal()
	{
		// The order below matters for the shadows: CheckGachaEnable reads haveCount, which Init
		// has already set, and it only activates shadows, never clears them.
		BaseGachaData baseGachaData = gachaData.baseGachaData;
		//モーダルのカラーを設定
		SetModalColor();

		//ボタンレイアウトを設定
		SetButtonLayout();
		//割引ラベルを設定
		SetSaleInfo();
		//レアリティ確定ラベルを設定
		SetRarityInfo();

		//ガチャ回数消費可能確認
		CheckGachaEnable();

		//使用可能なガチャ回数の表示
		string numHaving=string.Empty;
		// Coin gachas format both haveCount and the user's paid coin with FORMAT_STONE,
		// right-aligned at x 255; all other types show haveCount alone, centred at 130. The
		// two-argument Vector3 keeps y and sets z to 0.
		if( baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN ||
			baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.COIN )
		{
			numHaving = string.Format(MST_MESSAGE.GACHA.FORMAT_STONE, haveCount, Cache.user.param.paidCoin );
			userHaving.pivot = UIWidget.Pivot.Right;
			userHaving.transform.localPosition = new Vector3( 255.0f, userHaving.transform.localPosition.y );
		}
		else
		{
			numHaving = string.Format( formatUserHaving, haveCount );
			userHaving.pivot = UIWidget.Pivot.Center;
			userHaving.transform.localPosition = new Vector3( 130.0f, userHaving.transform.localPosition.y );	
		}
		
		//現在のガチャ回数を確認
		UtilComponent.SetLabel( userHaving,numHaving );
	}

	/// <summary>
	/// ガチャの種類によってカラーを設定する
	/// </summary>
	private void SetModalColor()
	{
		//ガチャの属性を取得
		MstGachaGroupData gachaGroup = Cache.mst.gachaGroup[gachaData.baseGachaData.gachaGroupId];

		// The master group's status picks the background, cancel sprite, button colour and one
		// material. FRIEND, RARE and SET write texOnce, while EVENT writes texSingle. Any other
		// status leaves the prefab defaults.
		switch(gachaGroup.status)
		{
		case APP_DEFINE.GACHA.GACHA_STATUS.FRIEND:
			UtilComponent.SetSprite( mdlSprite,			"mdl_back_blue" );
			UtilComponent.SetSprite( mdlCancelSprite,	"mdl_btn_cancel_blue" );
			UtilComponent.SetSprite( mdlBtnBack,		APP_DEFINE.COLOR.colorGachaFriend );
			UtilComponent.SetTexture( texOnce,	matBackGreen );
			break;
		case APP_DEFINE.GACHA.GACHA_STATUS.RARE:
			UtilComponent.SetSprite( mdlSprite, "mdl_back_pink" );
			UtilComponent.SetSprite( mdlCancelSprite,	"mdl_btn_cancel_pink" );
			UtilComponent.SetSprite( mdlBtnBack,		APP_DEFINE.COLOR.colorGachaRare );
			UtilComponent.SetTexture( texOnce,	matBackPink );
			break;
		case APP_DEFINE.GACHA.GACHA_STATUS.EVENT:
			UtilComponent.SetSprite( mdlSprite,			"mdl_back_skyblue" );
			UtilComponent.SetSprite( mdlCancelSprite,	"mdl_btn_cancel_skyblue" );
			UtilComponent.SetSprite( mdlBtnBack,		APP_DEFINE.COLOR.colorGachaEvent );
			UtilComponent.SetTexture( texSingle,		matBackBlue );
			break;
		case APP_DEFINE.GACHA.GACHA_STATUS.SET:
			UtilComponent.SetSprite( mdlSprite,			"mdl_Back_set" );
			UtilComponent.SetSprite( mdlCancelSprite,	"mdl_btn_cancel_set" );
			UtilComponent.SetSprite( mdlBtnBack,		APP_DEFINE.COLOR.colorGachaSet );
			UtilComponent.SetTexture( texOnce,	matBackSet );
			break;
		}
	}

	/// <summary>
	/// ガチャの種類に合わせてボタンを設定
	/// </summary>
	private void SetButtonLayout()
	{
		// Each type case fills these locals. ITEM never writes the price strings, and the labels
		// at the end are skipped for ITEM so they are not blanked.
		BaseGachaData baseGachaData		= gachaData.baseGachaData;
		string resourceName				= string.Empty;
		string toggleOnceButtonValue	= string.Empty;
		string toggleMultiButtonValue	= string.Empty;
		string toggleSingleButtonValue	= string.Empty;
		string priceUnit				= string.Empty;
		bool   IsSetActiveSingle		= false;
		bool   IsSetActiveMulti			= false;

		// SET groups use a fixed execute text with no count; every other status shows the execute
		// text with a count of 1 on the once and single buttons.
		switch ( gachaData.mGachaGroup.status )
		{
			case APP_DEFINE.GACHA.GACHA_STATUS.SET:
				UtilComponent.SetLabel( btnFriendOneButtonLabel, 
				                        string.Format( MST_MESSAGE.GACHA.SET_GACHA_EXECUTE_IN_MODAL) );
				UtilComponent.SetLabel( btnFriendSingleButtonLabel, 
				                        string.Format( MST_MESSAGE.GACHA.SET_GACHA_EXECUTE_IN_MODAL) );
				break;
			default:
				UtilComponent.SetLabel( btnFriendOneButtonLabel, 
				                        string.Format( MST_MESSAGE.GACHA.GACHA_EXCUTE, MIN_FREE_COUNT ) );
				UtilComponent.SetLabel( btnFriendSingleButtonLabel, 
				                        string.Format( MST_MESSAGE.GACHA.GACHA_EXCUTE, MIN_FREE_COUNT ) );
				break;
		}
		
		switch( baseGachaData.gachaType )
		{
		case APP_DEFINE.GACHA.GACHA_TYPE.FREE:	// フレンドポイントでのガチャ
			{
				// Draws affordable with friend points, clamped to 10; coin must be non-zero here
				// or the integer division throws. For example, 2300 points at 200 each gives 11,
				// clamped to 10, so the multi price shows 2000; 350 points gives 1, so the single
				// layout is used with the green material.
				int	count	= haveCount / baseGachaData.coin;
				if ( MAX_FREE_COUNT < count )
					count	= MAX_FREE_COUNT;

				// A count of 0 also takes the single layout; CheckGachaEnable then shadows the
				// button.
				if ( count <= MIN_FREE_COUNT )
				{
					IsSetActiveSingle	= true;
					texSingle.material = matBackGreen;
				}
				else
				{
					IsSetActiveMulti	= true;
				}

				//Labelを入れ替える
				resourceName				= "icon_friend";
				toggleOnceButtonValue		= string.Format( APP_DEFINE.GACHA.unitFreePrice, baseGachaData.coin );
				toggleMultiButtonValue		= string.Format( APP_DEFINE.GACHA.unitFreePrice, baseGachaData.coin * count );
				toggleSingleButtonValue		= string.Format( APP_DEFINE.GACHA.unitFreePrice, baseGachaData.coin );
				priceUnit					= string.Format( MST_MESSAGE.GACHA.GACHA_PRICE_FORMAT, MST_MESSAGE.ITEM.GACHA_PT_NAME );
				arrowIcon.color				= APP_DEFINE.COLOR.colorGachaArrowGreen;
				userHaving.color			= APP_DEFINE.COLOR.colorGachaArrowGreen;
				SetMultipleGachaButtonText( count );
				Vector3 pos	= btnMultiNum.transform.localPosition;
				btnMultiNum.transform.localPosition = new Vector3( friendMultiPriceDefaultPosX, pos.y );
			}
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
		case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
			// Coin gachas always use the two-button layout, and the multi button shows the master
			// multipleCount rather than a computed one.
			IsSetActiveMulti			= true;	
			resourceName				= "icon_stella";
			toggleOnceButtonValue		= string.Format( APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.coin );
			toggleMultiButtonValue		= string.Format( APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.multipleCoin );
			toggleSingleButtonValue		= string.Format( APP_DEFINE.GACHA.unitCoinPrice, baseGachaData.coin );
		
			//コインガチャ購入個数別にラベルを変更
			priceUnit					= string.Format( MST_MESSAGE.GACHA.GACHA_PRICE_FORMAT, MST_MESSAGE.ITEM.MELODY_STAR_NAME );
			arrowIcon.color			= APP_DEFINE.COLOR.colorGachaArrowRed;
			userHaving.color			= APP_DEFINE.COLOR.colorGachaArrowRed;
			SetMultipleGachaButtonText( baseGachaData.multipleCount );
		
			// Visibility is set twice on the same components; the later calls from
			// IsAbleExecuteSingleGacha and IsAbleExecuteMultipleGacha decide the final state.
			UtilComponent.SetActive( onceItemDataComponent, baseGachaData.coin >= 0 );
			UtilComponent.SetActive( multiItemDataComponent, baseGachaData.multipleCoin >= 0 );

			UtilComponent.SetActive( onceItemDataComponent, gachaData.IsAbleExecuteSingleGacha() );
			UtilComponent.SetActive( multiItemDataComponent, gachaData.IsAbleExecuteMultipleGacha() );

			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
			// チケットガチャ
			IsSetActiveSingle			= true;
			resourceName				= "icon_ticket";
			toggleOnceButtonValue		= string.Format( APP_DEFINE.GACHA.unitTicketPrice, baseGachaData.coin );
			toggleMultiButtonValue		= string.Format( APP_DEFINE.GACHA.unitTicketPrice, baseGachaData.multipleCoin );
			toggleSingleButtonValue		= string.Format( APP_DEFINE.GACHA.unitTicketPrice, baseGachaData.coin );

			//コインガチャ購入個数別にラベルを変更
			priceUnit					= string.Format( MST_MESSAGE.GACHA.GACHA_PRICE_FORMAT, MST_MESSAGE.ITEM.TICKET );
			arrowIcon.color				= APP_DEFINE.COLOR.colorGachaArrowBlue;
			userHaving.color			= APP_DEFINE.COLOR.colorGachaArrowBlue;
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
			// アイテムガチャ

			BaseGachaData gachaInfo = gachaData.baseGachaData;
			//アイテムは上部アイコンと数値は消す
			UtilComponent.SetActive( UnitIcon,				false );
			// The sprite names set after the switch still reach these icons, but they stay
			// inactive, and the head item component shows the cost instead.
			UtilComponent.SetActive( btnOnceIcon,			false );
			UtilComponent.SetActive( btnMultiIcon,			false );
			UtilComponent.SetActive( btnSingleIcon,			false );

			arrowIcon.color		= APP_DEFINE.COLOR.colorGachaEvent;
			userHaving.color	= APP_DEFINE.COLOR.colorGachaEvent;

			headItemDataComponent.SetItemData( gachaInfo.dropType, gachaInfo.itemId, 
													  gachaInfo.coin );
			SetMultipleGachaButtonText( gachaInfo.multipleCount );

			if ( gachaInfo.coin >= 0 && gachaInfo.multipleCoin >= 0)
			{
				// A negative price marks that option as absent. When both prices are non-negative,
				// the once and multi buttons each show the item with their own cost.
				IsSetActiveMulti = true;
				onceItemDataComponent.SetItemData( gachaInfo.dropType, gachaInfo.itemId, 
												   gachaInfo.coin);
				multiItemDataComponent.SetItemData( gachaInfo.dropType, gachaInfo.itemId,
												    gachaInfo.multipleCoin);
			}
			else
			{
				IsSetActiveSingle = true;
				int count = 0;
				// With one price negative, the single button stands for whichever option exists.
				// For example, with coin -1, multipleCoin 10 and multipleCount 10, it shows the
				// item ×10 and an execute count of 10. ShowConfirmDialogToUseItem and
				// CheckGachaEnable apply the same coin-below-zero rule.
				if ( gachaInfo.coin >= 0 )
				{
					count = gachaInfo.coin;
				}
				else
				{
					count = gachaInfo.multipleCoin;
					UtilComponent.SetLabel( btnFriendSingleButtonLabel,
											string.Format( MST_MESSAGE.GACHA.GACHA_EXCUTE, gachaInfo.multipleCount ));
				}
				
				singleItemDataComponent.SetItemData( gachaInfo.dropType, gachaInfo.itemId,
													 count );
			}

			break;
		}

		UtilComponent.SetActive( singleGacha, IsSetActiveSingle );
		UtilComponent.SetActive( multiGacha, IsSetActiveMulti );

		UtilComponent.SetSprite(UnitIcon,		resourceName);
		UtilComponent.SetSprite(btnOnceIcon,	resourceName);
		UtilComponent.SetSprite(btnMultiIcon,	resourceName);
		UtilComponent.SetSprite(btnSingleIcon,	resourceName);

		// Price and unit labels are written for every type except ITEM, which shows its costs
		// through the item components above.
		if ( baseGachaData.gachaType != APP_DEFINE.GACHA.GACHA_TYPE.ITEM )
		{
			UtilComponent.SetLabel(btnOnceNum, 		toggleOnceButtonValue);
			UtilComponent.SetLabel(btnMultiNum, 	toggleMultiButtonValue);
			UtilComponent.SetLabel(btnSingleNum, 	toggleSingleButtonValue);
			UtilComponent.SetLabel(gachaPriceUnit,	priceUnit);
		}

		// Grid reposition goes through CallbackWaitForFrame with 1, after the active states above
		// are set, rather than being called directly here.
		CallbackWaitForFrame(()=> {
			grid.Reposition();
		}, 1);
	}


	/// <summary>
	/// ガチャ回数の設定
	/// </summary>
	/// <param name="multipleCount">ガチャ回数.</param>
	private void SetMultipleGachaButtonText( int multipleCount )
	{

		// Uses the same rule as the once and single labels: the fixed SET text for SET groups,
		// otherwise the execute text with the given draw count.
		switch ( gachaData.mGachaGroup.status )
		{
			case APP_DEFINE.GACHA.GACHA_STATUS.SET:
				UtilComponent.SetLabel( btnFriendMultiButtonLabel, 
				                        string.Format( MST_MESSAGE.GACHA.SET_GACHA_EXECUTE_IN_MODAL) );
				break;
			default:
				UtilComponent.SetLabel( btnFriendMultiButtonLabel, string.Format( MST_MESSAGE.GACHA.GACHA_EXCUTE, 													  multipleCount ));
				break;
		}
	}

	/// <summary>
	/// 割引情報を設定
	/// </summary>
	private void SetSaleInfo()
	{
		// Gachas whose drop type is GACHA_TICKET return here, so no panel is shown and SetPosition
		// is not called, leaving the icons at their scene positions.
		BaseGachaData gachaInfo = gachaData.baseGachaData;
		//無料ガチャの場合は割引情報を設定しない
		if ( gachaInfo.dropType == APP_DEFINE.DROP_TYPE.GACHA_TICKET )
		{
			return;
		}
		//単発ガチャに対する情報を設定
		GachaData data	= gachaData;
		bool isDiscountOne = data.onceCount < gachaInfo.firstSaleCount;
		bool isLimitOne	= gachaData.baseGachaData.maxGachaCount > 0 &&
			              data.onceCount < 
						  gachaData.baseGachaData.maxGachaCount;
		//1回限定の場合SINGLE引く時に回数を増やして対応しているので
		//ツールチップには1回限定しか表示しない
		bool isLimitFirstOne = gachaInfo.maxGachaCount == 1;
		//限定Textの表示
		bool isLimitFirstMulti	= gachaInfo.multipleMaxGachaCount == 1;
		//≪説明系の情報最後
		if ( isDiscountOne )
		{
			//割引モーダルを表示
			UtilComponent.SetActive( objDiscountInfoOne, true );
			// A discount takes precedence over a limit through the else-if. The once and single
			// panels are filled identically so that whichever layout is active shows the same
			// data, and the plain price label is hidden under the panel.
			UtilComponent.SetActive( btnOnceNum.gameObject, false );
			UtilComponent.SetLabel( lblDiscountInfoOneCount, 
			                       string.Format( APP_DEFINE.GACHA.unitCount, 
			              					1 ) );
			UtilComponent.SetLabel( lblDiscountInfoOneQuantity, 
			                       string.Format( APP_DEFINE.GACHA.unitCoinPrice, 
			              					gachaInfo.firstSaleCoin ) );
			// Remaining discounted draws; for example, firstSaleCount 3 with onceCount 1 shows 2
			// remaining at firstSaleCoin.
			int firstSaleCount = gachaInfo.firstSaleCount - data.onceCount;
			UtilComponent.SetLabel( lblDiscountInfoOneLastCount, 
			                       string.Format( MST_MESSAGE.GACHA.DISCOUT_REMAIN_COUNT,
			              					firstSaleCount ) );
			UtilComponent.SetLabel( lblDiscountInfoOneLimit, 
			                       MST_MESSAGE.GACHA.GACHA_LIMIT );
			// The stored int sale type is converted to GACHA_SALE_TYPE. isLimitFirstOne, true when
			// maxGachaCount is 1, picks the wording when the type is FRAME with a count of 1.
			RewriteEffectiveLabel( lblDiscountInfoOneEffective, 
				                       UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(
															gachaInfo.firstSaleType),
			                       gachaInfo.firstSaleCount, isLimitFirstOne );
			//単発購入
			UtilComponent.SetActive( objDiscountInfoSingle, true );
			UtilComponent.SetActive( btnSingleNum.gameObject, false );
			UtilComponent.SetLabel( lblDiscountInfoSingleCount, 
			                       string.Format( APP_DEFINE.GACHA.unitCount, 
			              					1 ) );
			UtilComponent.SetLabel( lblDiscountInfoSingleQuantity, 
			                       string.Format( APP_DEFINE.GACHA.unitCoinPrice, 
			              					gachaInfo.firstSaleCoin ) );
			firstSaleCount = gachaInfo.firstSaleCount - data.onceCount;
			UtilComponent.SetLabel( lblDiscountInfoSingleLastCount, 
			                       string.Format( MST_MESSAGE.GACHA.DISCOUT_REMAIN_COUNT,
			              					firstSaleCount ) );
			UtilComponent.SetLabel( lblDiscountInfoSingleLimit, 
			                       MST_MESSAGE.GACHA.GACHA_LIMIT );
			RewriteEffectiveLabel( lblDiscountInfoSingleEffective,
					                       UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>( 
															gachaInfo.firstSaleType ),
				                       gachaInfo.firstSaleCount, isLimitFirstOne );
		}
		else if ( isLimitOne )
		{
			// Limit branch: it applies when maxGachaCount is positive and not yet reached, and
			// shows the regular coin price instead of a sale price.
			UtilComponent.SetActive( objDiscountInfoOne, true );
			//Gacha回数情報を削除
			UtilComponent.SetActive( btnOnceNum.gameObject, false );
			UtilComponent.SetLabel( lblDiscountInfoOneCount, 
			                      	string.Format(APP_DEFINE.GACHA.unitCount,
											1));
			UtilComponent.SetLabel( lblDiscountInfoOneQuantity, 
			                       string.Format( APP_DEFINE.GACHA.unitCoinPrice, 
											gachaInfo.coin ) );
			// Remaining limited draws; for example, maxGachaCount 5 with onceCount 2 shows 3. The
			// effective text is always written as FRAME with the max count.
			int maxCount = gachaInfo.maxGachaCount - data.onceCount;
			UtilComponent.SetLabel( lblDiscountInfoOneLastCount, 
			                       string.Format(MST_MESSAGE.GACHA.DISCOUT_REMAIN_COUNT,
			              					maxCount) );
			UtilComponent.SetLabel( lblDiscountInfoOneLimit, 
			                       MST_MESSAGE.GACHA.GACHA_LIMIT );
			RewriteEffectiveLabel( lblDiscountInfoOneEffective, 
				                       APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME, 
				                   	   gachaInfo.maxGachaCount, isLimitFirstOne );
			//単発ガチャの場合は
			UtilComponent.SetActive( objDiscountInfoSingle, true );
			UtilComponent.SetActive( btnSingleNum.gameObject, false );
			UtilComponent.SetLabel( lblDiscountInfoSingleCount,
			                       string.Format(APP_DEFINE.GACHA.unitCount, 
											1) );
			UtilComponent.SetLabel( lblDiscountInfoSingleQuantity, 
			                       string.Format( APP_DEFINE.GACHA.unitCoinPrice, 
											gachaInfo.coin ) );
			maxCount		= gachaInfo.maxGachaCount - data.onceCount;
			UtilComponent.SetLabel( lblDiscountInfoSingleLastCount, 
			                       string.Format( MST_MESSAGE.GACHA.DISCOUT_REMAIN_COUNT,
			              					maxCount ));
			UtilComponent.SetLabel( lblDiscountInfoSingleLimit, MST_MESSAGE.GACHA.GACHA_LIMIT );
			RewriteEffectiveLabel( lblDiscountInfoSingleEffective, 
				                       APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME, 
				                   	   gachaInfo.maxGachaCount, isLimitFirstOne );
		}

		//回数ガチャに対する情報を設定
		bool isDiscountMulti = data.multipleCount < gachaInfo.multipleSaleCount;
		// The multi side repeats the once logic using the multiple* fields. Its result, together
		// with the once result, decides which icons SetPosition shifts left after this block.
		bool isLimitMulti = gachaData.baseGachaData.multipleMaxGachaCount > 0 &&
			data.multipleCount < gachaData.baseGachaData.multipleMaxGachaCount;
		if ( isDiscountMulti )
		{
			//割引モーダルを表示
			UtilComponent.SetActive( objDiscountInfoMulti, true );
			UtilComponent.SetActive( btnMultiNum.gameObject, false );
			UtilComponent.SetLabel( lblDiscountInfoMultiCount, 
			                       string.Format(APP_DEFINE.GACHA.unitCount,
											gachaInfo.multipleCount) );
			UtilComponent.SetLabel( lblDiscountInfoMultiQuantity, 
			                      	string.Format(APP_DEFINE.GACHA.unitCoinPrice, 
											gachaInfo.multipleSaleCoin) );
			// For example, multipleSaleCount 1 with multipleCount 0 shows 1 remaining at
			// multipleSaleCoin for multipleCount draws.
			int firstSaleMultipleCount = gachaInfo.multipleSaleCount 
				- data.multipleCount;
			UtilComponent.SetLabel( lblDiscountInfoMultiLastCount, 
			                      	string.Format( MST_MESSAGE.GACHA.DISCOUT_REMAIN_COUNT, 
			              					firstSaleMultipleCount ) );
			UtilComponent.SetLabel( lblDiscountInfoMultiLimit, 
			                       MST_MESSAGE.GACHA.GACHA_LIMIT );
			RewriteEffectiveLabel( lblDiscountInfoMultiEffective, 
				                       UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>( 
															gachaInfo.multipleSaleType),
			                       gachaInfo.multipleSaleCount, isLimitFirstMulti );
		}
		else if ( isLimitMulti )
		{
			UtilComponent.SetActive( objDiscountInfoMulti, true );
			UtilComponent.SetActive( btnMultiNum.gameObject, false );
			UtilComponent.SetLabel( lblDiscountInfoMultiCount, 
			                       string.Format( APP_DEFINE.GACHA.unitCount, 
											gachaInfo.multipleCount) );
			UtilComponent.SetLabel( lblDiscountInfoMultiQuantity, 
			                       string.Format(APP_DEFINE.GACHA.unitCoinPrice,
											gachaInfo.multipleCoin ) );
			// For example, multipleMaxGachaCount 3 with multipleCount 1 shows 2 remaining at the
			// regular multipleCoin.
			int maxMultipleCount = gachaInfo.multipleMaxGachaCount - data.multipleCount;
			UtilComponent.SetLabel( lblDiscountInfoMultiLastCount, 
			                       string.Format(MST_MESSAGE.GACHA.DISCOUT_REMAIN_COUNT, 
			              					maxMultipleCount) );
			UtilComponent.SetLabel( lblDiscountInfoMultiLimit, MST_MESSAGE.GACHA.GACHA_LIMIT );
			RewriteEffectiveLabel( lblDiscountInfoMultiEffective, 
				                       APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME, 
				                   	   gachaInfo.multipleMaxGachaCount, isLimitFirstMulti );
		}

		//Position補正
		SetPosition( isDiscountOne || isLimitOne, isDiscountMulti || isLimitMulti);
	}

	/// <summary>
	/// ボタンやガチャコイン計算の位置を変更する
	/// </summary>
	/// <param name="isDiscountSingle">購入ボタン</param>
	/// <param name="isDiscountMulti">回数ガチャボタン</param>
	private void SetPosition( bool isDiscountSingle, bool isDiscountMulti )
	{
		// Each flag picks the discount or default x for its own side independently; for example, a
		// discount only on the once side gives icon -120 and cross -75 there, and -80 and -35 on
		// the multi side.
		float iconPosX           = isDiscountSingle ? iconDiscountPosX : iconDefaultPosX;
		float multipleIconPosX   = isDiscountMulti ? iconDiscountPosX : iconDefaultPosX;
		if ( trIconSingle != null )
		{
			Vector3 pos = trIconSingle.localPosition;
			trIconSingle.localPosition = new Vector3( iconPosX, pos.y );
		}
		if ( trIconMulti != null )
		{
			Vector3 pos = trIconMulti.localPosition;
			trIconMulti.localPosition = new Vector3( multipleIconPosX, pos.y );
		}

		//ボタンの足し算
		float crossPosX           = isDiscountSingle ? crossDiscountPosX : crossDefaultPosX;
		float multipleCrossPosX   = isDiscountMulti ? crossDiscountPosX : crossDefaultPosX;
		if ( trCrossSingle != null )
		{
			Vector3 pos = trCrossSingle.localPosition;
			trCrossSingle.localPosition = new Vector3( crossPosX, pos.y );	
		}
		if ( trCrossMulti != null )
		{
			Vector3 pos = trCrossMulti.localPosition;
			trCrossMulti.localPosition = new Vector3( multipleCrossPosX, pos.y );	
		}
	}

	/// <summary>
	/// レアリティ確定の場合の備考情報を表示する
	/// </summary>
	private void SetRarityInfo()
	{
		// The balloon is hidden first so it only appears when the rarity check below passes.
		UtilComponent.SetActive( objSRBallon, false );

		BaseGachaData gachaInfo = gachaData.baseGachaData;

		//確定ガチャの場合は吹き出しでの表示を行う
		if ( gachaInfo.viewRareId >= 4 )
		{
			// Only view rarity ids of 4 and above reach this lookup. SR and SSR set the rarity
			// sprite, and any other rarity value shows the balloon with the sprite left unchanged.
			MstCharaRareData	findCharaRare	= Cache.mst.charaRare[gachaInfo.viewRareId]; 
			UtilComponent.SetActive( objSRBallon,true );
			UtilComponent.SetLabel( lblSRBallon, MST_MESSAGE.GACHA.RARE_CONFIRM_TEXT );
			switch ( UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.RARE>( findCharaRare.rareValue ))
			{
				case APP_DEFINE.CARD.RARE.SR:
					UtilComponent.SetSprite( spRarity, "icon_sr" );
					break;
				case APP_DEFINE.CARD.RARE.SSR:
					UtilComponent.SetSprite( spRarity, "icon_ssr" );
					break;
				default:
					break;
			}
		}
	}
	
	// GoTo SelectSingleGacha
	private void SelectSingleGacha()
	{
		// Both the once and single buttons land here; 0 and 1 passed on to decideAction
		// distinguish single from multiple.
		SelectGachaData( false );
	}

	// GoTo SelectMultiGacha
	private void SelectMultiGacha()
	{
		SelectGachaData( true );
	}

	/// <summary>
	/// 選択したガチャデータを表示する
	/// </summary>
	/// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
	private void SelectGachaData( bool isMultiple )
	{
		// While the counter is held, from the open animation or from a confirmation dialog already
		// shown, further presses are dropped. The increment below is released only by that
		// dialog's buttons.
		if( isProcess )
		{
			return;
		}

		ProcessIncrement();

		//ガチャの種類を取得
		APP_DEFINE.GACHA.GACHA_TYPE gachaType = gachaData.baseGachaData.gachaType;
		// COIN and ONLY_PAID_COIN go to the coin confirmation; every other type, including FREE,
		// TICKET and ITEM, goes to the item confirmation.
		if(gachaType.Equals( APP_DEFINE.GACHA.GACHA_TYPE.COIN ) ||
		gachaData.baseGachaData.gachaType.Equals( APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN ))
		{
			ShowConfirmDialogToUseCoin( isMultiple );
		}

		//ガチャの種類アイテム、ポイント消費
		else
		{
			ShowConfirmDialogToUseItem( isMultiple );
		}
	}

	/// <summary>
	/// coinを使う確認ダイアログを開く
	/// </summary>
	/// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
	private void ShowConfirmDialogToUseCoin( bool isMultiple )
	{
		// coinCount is the price to confirm and itemCount is the number of draws shown in the
		// message.
		int coinCount = 0;
		int itemCount = 0;
		if( isMultiple )
		{
			// The sale price applies while the multi draw count is below multipleSaleCount, the
			// same test used by SetSaleInfo and CheckGachaEnable, so the confirmed price matches
			// the panel.
			bool isFirstMulti = gachaData.multipleCount < gachaData.baseGachaData.multipleSaleCount;
			coinCount = ! isFirstMulti ? gachaData.baseGachaData.multipleCoin
						: gachaData.baseGachaData.multipleSaleCoin;
			itemCount = gachaData.baseGachaData.multipleCount;
		}
		else
		{
			// For example, firstSaleCount 1 with onceCount 0 confirms firstSaleCoin; from
			// onceCount 1 onward it confirms the regular coin.
			bool isFirst = gachaData.onceCount < gachaData.baseGachaData.firstSaleCount;
			coinCount = ! isFirst ? gachaData.baseGachaData.coin
						: gachaData.baseGachaData.firstSaleCoin;
			itemCount = 1;
		}
		//無料ガチャの場合はコインを消費しない文言を表示する
		if( coinCount <= 0 )
		{
			// A price of zero or less opens a standard two-button warning naming only the draw
			// count instead of the coin confirmation.
			DialogManager.Show<ButtonStandardDialogController>( false )
				.SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.TWO )
				.SetMessage( string.Format( MST_MESSAGE.GACHA.FREE_GACHA_WARNING_FORMAT, itemCount ) )
				.SetDecideButton( MESSAGE_DEFINE.BUTTON.DONE,
						APP_DEFINE.SE_ID.DONE,
						(args)=>
						{
							// The guard keeps the decrement from running when the lock is already
							// released. Then decideAction receives gachaData with 1 for multiple
							// and 0 for single.
							if( isProcess )
								ProcessDecrement();
							decideAction.Invoke( gachaData, isMultiple ? 1 : 0 );
						} )
				.SetCancelButton( MESSAGE_DEFINE.BUTTON.CANCEL,
						APP_DEFINE.SE_ID.CANCEL,
						(args)=>
						{
							if( isProcess )
								ProcessDecrement();
						} );
		}
		else
		{
			// The paid-only flag is passed so the confirmation dialog can tell ONLY_PAID_COIN
			// apart from COIN.
			DialogManager.Show<GachaConfirmDialog>( false )
				.SetData( coinCount, itemCount, gachaData.baseGachaData.gachaType.Equals( APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN ) )
				.SetDecideButton( MESSAGE_DEFINE.BUTTON.DONE,
				                 APP_DEFINE.SE_ID.DONE,
				                 (args)=>
				{
					if( isProcess )
						ProcessDecrement();
					// Decide and cancel both release the lock, but only decide calls decideAction;
					// on cancel this modal stays open for another choice.
					decideAction.Invoke( gachaData, isMultiple ? 1 : 0 );
				} )
					.SetCancelButton( MESSAGE_DEFINE.BUTTON.CANCEL,
					                 APP_DEFINE.SE_ID.CANCEL,
					                 (args)=>
				{
					if( isProcess )
						ProcessDecrement();
				} );
		}
	}

	/// <summary>
	/// 確認ダイアログを開く
	/// </summary>
	/// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
	private void ShowConfirmDialogToUseItem( bool isMultiple )
	{
		// The display name depends on the gacha type; for ITEM it comes from the head item
		// component filled in SetButtonLayout.
		string	itemName	= string.Empty;
		int		itemCount	= 1;
		
		switch ( gachaData.baseGachaData.gachaType )
		{
		case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
			itemName	= MST_MESSAGE.ITEM.GACHA_PT_NAME;
			break;
		
		case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
			itemName	= MST_MESSAGE.ITEM.MELODY_STAR_NAME;
			break;
		
		case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
			itemName	= MST_MESSAGE.ITEM.TICKET;
			break;
		
		case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
			itemName	= headItemDataComponent.itemName;
			break;
		}
		
		// The multi count is recomputed rather than read from the button, using the same formula
		// as SetButtonLayout so the message matches the price shown.
		if ( isMultiple )
		{
			//フレンドポイント
			if(gachaData.baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE)
			{
				//1回価格に対しての回数から算出を行う
				itemCount = haveCount / gachaData.baseGachaData.coin;
				
				// For example, 900 points at a coin of 100 gives 9 draws, while 1500 points gives
				// 15, clamped to 10.
				if ( MAX_FREE_COUNT < itemCount )
					itemCount	= MAX_FREE_COUNT;
			}
			else
			{
				// Non-friend types use the master multipleCount for a multi press.
				itemCount = gachaData.baseGachaData.multipleCount;
			}
		}
		else
		{
			// A negative single price means the single button stands for the multiple option, so
			// the press is turned into a multi draw of multipleCount.
			if(gachaData.baseGachaData.coin < 0)
			{
				// The lambdas below capture isMultiple after this assignment, so decideAction
				// receives 1 in this case.
				isMultiple = true;
				itemCount =gachaData.baseGachaData.multipleCount;
			}
		}

		// Every non-coin type confirms through this one standard dialog. Its decide and cancel
		// handlers follow the same lock and decideAction rules as the coin dialogs.
		DialogManager.Show<ButtonStandardDialogController>( false )
				.SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.TWO )
				.SetMessage( string.Format( MST_MESSAGE.GACHA.SELECT_GACHA_WARNING_FORMAT, 
				                           itemName, 
				                           itemCount ) )
				.SetDecideButton( MESSAGE_DEFINE.BUTTON.DONE,
						APP_DEFINE.SE_ID.DONE,
						(args)=>
						{
							if( isProcess )
								ProcessDecrement();
							decideAction.Invoke( gachaData, isMultiple ? 1 : 0 );
						} )
				.SetCancelButton( MESSAGE_DEFINE.BUTTON.CANCEL,
						APP_DEFINE.SE_ID.CANCEL,
						(args)=>
						{
							if( isProcess )
								ProcessDecrement();
						} );
	}

	// GoTo CloseGacha
	private void CloseGacha()
	{
		// Closing does not check the process lock, so the modal can be hidden while the open
		// animation or a confirmation dialog is still active.
		this.Hide();
	}

	#region < public methods >
	/// <summary>
	/// 購入エラーになった場合にコイン不足モーダルを表示する
	/// Publicな理由：
	/// コイン購入エラーになった際に、タイミングは遅いがデータを再取得し、
	/// ガチャモーダルからコイン購入モーダルを表示するためのpublic
	/// </summary>
	public void ShortageCoin()
	{
		// Passes 0 to mean the single draw; ShortageMultipleCoin passes 1.
		ShortCoin( 0 );
	}

	/// <summary>
	/// 購入エラーになった場合にコイン不足モーダルを表示する
	/// Publicな理由：
	/// コイン購入エラーになった際に、タイミングは遅いがデータを再取得し、
	/// ガチャモーダルからコイン購入モーダルを表示するためのpublic
	/// </summary>
	public void ShortageMultipleCoin()
	{
		ShortCoin( 1 );
	}

	/// <summary>
	/// ガチャ回数計算を
	/// 0が1回ガチャ、1が10回ガチャを行なっているため、変数名が紛らわしい
	/// 事が発生したので、isMultipleによって、どちらのガチャかを確認するが、
	/// </summary>
	/// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
	private void ShortCoin( int isMultiple )
	{
		// If the modal has already been hidden, nothing is shown and nothing is played.
		if( ! IsShowing )
			return;

		// The decide sound plays before the type switch, so every gacha type hears it.
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE, null );

		// The message depends on the gacha type, and the modal is hidden after any of these
		// messages is shown.
		BaseGachaData gachaInfo = gachaData.baseGachaData;
            //コイン不足時のメッセージ
		switch( gachaInfo.gachaType )
		{
		case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
		case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
			// COIN and ONLY_PAID_COIN use different message templates, each filled with the
			// deficit CheckGachaEnable stored for the chosen draw.
			string serverMessage = gachaInfo.gachaType.Equals( APP_DEFINE.GACHA.GACHA_TYPE.COIN )
                    ? MST_MESSAGE.GACHA.SHORT_STELLA_MESSAGE
                    : MST_MESSAGE.GACHA.SHORTAGE_PAID_COIN_MESSAGE;
			// For example, holding 120 against a single price of 150 leaves shortageCoin at 30. If
			// no shortage was found at setup, the message shows 0.
			int number = isMultiple.Equals( 1 ) ? shortageMultipleCoin : shortageCoin;
			serverMessage = string.Format( serverMessage, number );
			// Only a decide button is set on this two-button dialog; it starts the purchase flow
			// with a null argument.
			DialogManager.Show<ButtonStandardDialogController>( false )
				.SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.TWO )
				.SetMessage( serverMessage )
				.SetDecideButton( MST_MESSAGE.BUTTON.YES,
		                         APP_DEFINE.SE_ID.DONE,
		                         (args)=>
					{
						//購入ページに誘導
						AppMgrs.purchase.PurchaseStart( null );
					} );
			break;
		// Non-coin types show a fixed message with no amount and offer no route to purchase.
		case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
			DialogManager.Show<MessageDialogController>( false )
			.SetMessage( MST_MESSAGE.GACHA.SHORT_FRIENDPT_MESSAGE );            
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
			DialogManager.Show<MessageDialogController>( false )
			.SetMessage( MST_MESSAGE.GACHA.SHORT_TICKET_MESSAGE );            
			break;
		case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
			DialogManager.Show<MessageDialogController>( false )
			.SetMessage( MST_MESSAGE.CHARA.SHORT_ITEM_MESSAGE );            
			break;
		}

		//モーダルを閉める
		Hide();
	}
	#endregion < public methods >

	/// <summary>
	///ガチャ回数消費可能かを確認
	/// </summary>
	private void CheckGachaEnable()
	{
		// Marks unaffordable buttons with shadows and stores each deficit for ShortCoin; a button
		// that is affordable gets nothing written here.
		BaseGachaData gachaInfo = gachaData.baseGachaData;
		GachaData data	= gachaData;

		//所持回数
		int userCount = ! gachaInfo.gachaType.Equals( APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN ) 
			? haveCount : Cache.user.param.paidCoin;
		//単発ガチャの場合
		if ( data.onceCount < gachaInfo.firstSaleCount )
		{
			// While the sale window is open, the sale price is compared. Both the once and single
			// buttons are shadowed because either one can be the visible single option.
			if ( userCount < gachaInfo.firstSaleCoin )
			{
				//＋ボタンを覆う
				UtilComponent.SetActive( btnOnceShadow, true );
				//ガチャボタンを覆う
				UtilComponent.SetActive( btnSingleShadow, true );
				shortageCoin = Mathf.Abs( userCount - gachaInfo.firstSaleCoin );
			}
		}
		else if ( userCount < gachaInfo.coin )
		{
			//＋ボタンを覆う
			UtilComponent.SetActive( btnOnceShadow, true );
			//ガチャボタンを覆う
			UtilComponent.SetActive( btnSingleShadow, true );
			// Outside the sale window the regular price is used; for example, userCount 80 against
			// coin 100 stores 20.
			shortageCoin = Mathf.Abs( userCount - gachaInfo.coin );
		}
		else if ( gachaInfo.coin < 0 && userCount < gachaInfo.multipleCoin )
		{
			//ガチャボタンを覆う
			UtilComponent.SetActive( btnSingleShadow, true );
			// Reached only when coin is negative, which is the case where the single button stands
			// for the multiple option, so only that button is shadowed and multipleCoin is the
			// price.
			shortageCoin = Mathf.Abs( userCount - gachaInfo.multipleCoin );
		}
		
		//回数ガチャの場合
		if ( data.multipleCount < gachaInfo.multipleSaleCount )
		{
			// For friend-point gachas the method returns before shadowing the multi button,
			// because the multi count adapts to the points held.
			if ( userCount < gachaInfo.multipleSaleCoin )
			{
				//フレンドガチャの場合は回数が多くても１回限定のため灰色にしない
				if ( gachaInfo.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE )
					return;

				//＋ボタンを覆う
				UtilComponent.SetActive( btnMultiShadow, true );
				// Mathf.Abs of the negative difference gives the deficit; for example, userCount
				// 500 against multipleSaleCoin 1500 gives 1000.
				shortageMultipleCoin = Mathf.Abs( userCount - gachaInfo.multipleSaleCoin );
			}
		}
		else if ( userCount < gachaInfo.multipleCoin )
		{
			//フレンドガチャの場合は回数が多くても１回限定のため灰色にしない
			if ( gachaInfo.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE )
				return;

			//＋ボタンを覆う
			UtilComponent.SetActive( btnMultiShadow, true );
			// Same regular-price check for the multi button once the multi sale count is used up.
			shortageMultipleCoin = Mathf.Abs( userCount - gachaInfo.multipleCoin );
		}
	}


	/// <summary>
	/// LabelのEffectiveを書き換える
	/// 必要な理由は購入名称が決まっている中で、1回購入だけ特殊な文言を表示するため
	/// </summary>
	/// <param name="label">書き換えるLabel.</param>
	/// <param name="saleType">割引の種類.</param>
	/// <param name="saleCount">１回目回数.</param>
	/// <param name="isOnce">If set to <c>true</c>  is once.</param>
	private void RewriteEffectiveLabel( UILabel label, APP_DEFINE.GACHA.GACHA_SALE_TYPE saleType,
	                                    int saleCount, bool isOnce )
	{
		//フレームの場合かつ回数が１の場合は、回数ガチャの文言を入れる
		if ( saleType == APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME && 
		    saleCount == 1 )
		{
			// A FRAME sale with a count of 1 gets fixed wording, chosen by isOnce; every other
			// case formats the GACHA_TYPE_FORMAT entry for the sale type with the count, so FRAME
			// with 3 shows that template with 3.
			string resource = isOnce ? MST_MESSAGE.GACHA.GACHA_COUNT_ONCE :
				MST_MESSAGE.GACHA.GACHA_ONCE_FIRST;
			UtilComponent.SetLabel( label, resource );
			return;
		}
		//ガチャの数値を出す
		UtilComponent.SetLabel( label, string.Format( 
		                        MST_MESSAGE.GACHA.GACHA_TYPE_FORMAT[saleType],
		                        saleCount ) );
	}
}
