/*
 * Lets the player restore life with either stones or an owned cure item. SetData takes the cure
 * type (normal or event) and an event id. Showing the dialog resets the chosen item to 0 and greys
 * out the item button when no matching item is owned. The stone and item buttons both lead to a
 * PurchaseCheckDialogController confirmation whose decide button calls ApiLifeCure, which picks
 * the endpoint from selectItemId and cureType; the reply passes the new life and its update time
 * to decideAction and shows a completion message.
 */
using System.Collections;
using System.Collections.Generic;
using static APP_DEFINE;			//defines


/// <summary>
/// 回復アイテム選択ダイアログ
/// </summary>
public class SelectCureTypeDialogController : BaseDialogController
{
	#region SerializeField
	public UISprite spItemShadow;
	public UnityEngine.BoxCollider itemCollider;
	[UnityEngine.SerializeField]
	private UILabel lblCureItemBtn;
	[UnityEngine.SerializeField]
	private UILabel lblStoneBtn;
	#endregion

	#region インスタンス変数
	private int eventId;
	private int selectItemId;
	/// <summary>
	/// NOMAL is the default when SetData is not called; EVENT also adds the event id to the cure
	/// request.
	/// </summary>
	private ITEM.CURE_ITEM_TYPE cureType = ITEM.CURE_ITEM_TYPE.NOMAL;
	#endregion

	#region プロパティ
	/// <summary>
	/// パスを取得
	/// </summary>
	/// <value>The path.</value>
	public override string Path
	{
		get { return "Prefabs/Dialog/SelectCureTypeDialog"; }
	}
	#endregion

	#region メソッド
	public override DialogController SetData(params object[] args)
	{
		cureType = GetArgs<ITEM.CURE_ITEM_TYPE>(0, args);
		eventId = GetArgs<int>(1, args);
		return this;
	}

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblCureItemBtn, MST_MESSAGE.ITEM.USE_CURE_ITEM);
		UtilComponent.SetLabel(lblStoneBtn, MST_MESSAGE.ITEM.USE_CURE_STONE);
		base.ViewActionPrep();
	}

	/// <summary>
	/// 表示前処理
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// Reset on every display so the stone path runs unless OnDone picks an item afterwards.
		selectItemId = 0;
		// SetItemButton calls base.ViewActionWillApper itself, so the base step runs once, at the
		// end of SetItemButton.
		SetItemButton();
	}
	#endregion

	#region ボタン入力
	/// <summary>
	/// ストーンを使うボタン入力処理
	/// </summary>
	public void OnStera(){
		AppMgrs.audio.PlaySe(SE_ID.SELECT);
		int paidCoin = Cache.user.param.paidCoinSum;

		//PaidCoinが足りるかチェック 足りなければ課金モーダルを呼出 続いて全回復確認モーダル
		if( paidCoin < SHOP.needCurePurchase ){
			AppMgrs.purchase.PurchaseCheakModal();
			return;
		}

		//アイテム使用確認
		string title = string.Empty;
		string message = string.Empty;

		// The normal type uses the regular cure cost and the event type uses the event cure cost,
		// in both the title and the stone count lines.
		if( cureType == ITEM.CURE_ITEM_TYPE.NOMAL ) {
			title = string.Format( MST_MESSAGE.SHOP.SHOP_PURCHASE_CURE , SHOP.needCurePurchase );
			List<int> list = UtilComponent.GetAfterConsumedStoneCountList( SHOP.needCurePurchase, false );
			message = string.Format( MST_MESSAGE.SHOP.SHOP_CONSUME_STONE,
				paidCoin, Cache.user.param.paidCoin, list[ 0 ] + list[ 1 ], list[ 1 ]	);
		} else {
			title = string.Format( MST_MESSAGE.SHOP.SHOP_PURCHASE_CURE , SHOP.needEventCurePurchase );
			List<int> list = UtilComponent.GetAfterConsumedStoneCountList( SHOP.needEventCurePurchase, false );
			message = string.Format( MST_MESSAGE.SHOP.SHOP_CONSUME_STONE,
				paidCoin, Cache.user.param.paidCoin, list[ 0 ] + list[ 1 ], list[ 1 ]	);
		}

		// No SetData call here, so the confirmation shows the purchase layout with the stone name
		// and the no-refund text.
		DialogManager.Show<PurchaseCheckDialogController>(false)
			.SetTitle(title)
			.SetMessage(message)
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, SE_ID.DONE, (args) => {
				
				// 回復APIへ
				ApiLifeCure();
			})
			.SetCancelButton(MST_MESSAGE.BUTTON.BACK, SE_ID.CANCEL, args => {

				// 選択モーダルに戻る
				CallOwn();
			});
	}

	public void OnItem()
	{
		AppMgrs.audio.PlaySe(SE_ID.SELECT);
		CallCureItemShowModal();
	}
		
	/// <summary>
	/// 回復アイテムで回復ボタン入力処理
	/// </summary>
	public void OnDone( int selectItemId )
	{
		AppMgrs.audio.PlaySe(SE_ID.DONE);

		//選択中アイテムIDを設定
		this.selectItemId = selectItemId;
		UserCureItemData userCureItemData = Cache.user.userCureItemHaving[this.selectItemId];
		
		// The message shows the owned count and the count after one use, e.g. 3 then 2; passing
		// the item data makes the confirmation show its name and hide the no-refund text.
		DialogManager.Show<PurchaseCheckDialogController>(false)
			.SetTitle( string.Format( MST_MESSAGE.SHOP.SHOP_ITEM_CURE, userCureItemData.mstCureItemData.itemName, CalculatingFormula.CureLifeParam(userCureItemData.mstCureItemData)) )
			.SetMessage(string.Format( MST_MESSAGE.SHOP.SHOP_MY_PURCHASE_STONE, userCureItemData.itemCount, userCureItemData.itemCount - 1))
			.SetData(userCureItemData.mstCureItemData)
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, SE_ID.DONE, (args) => {
				
				// 回復APIへ
				ApiLifeCure();

			} ).SetCancelButton(MST_MESSAGE.BUTTON.BACK, SE_ID.CANCEL, args => {
				
				// 選択モーダルに戻る
				CallCureItemShowModal();		
			});
	}
	#endregion

	#region API通信
	private void SetCureItemListResponse()
	{
	}

	/// <summary>
	/// 回復実行処理
	/// </summary>
	private void ApiLifeCure()
	{
		IDictionary<object, object> opt = new Dictionary<object, object>();
		ApiAccess access;
		// Item use wins whenever an item is chosen: event items add event_id, and all item uses go
		// to the item endpoint. With no item, the event type uses the event endpoint and the
		// normal type uses the stone endpoint.
		if( selectItemId != 0 )
		{
			// アイテム使用の場合
			if( cureType == ITEM.CURE_ITEM_TYPE.EVENT )
			{
				opt.Add("event_id", eventId);
			}
			opt.Add("item_id", selectItemId);
			access = new ApiAccess("user/cure/item/index", opt, ApiSuccessLifeCure );
		}
		else if( cureType == ITEM.CURE_ITEM_TYPE.EVENT )
		{
			opt.Add("event_id", eventId);
			access = new ApiAccess("event/cure/life", opt, ApiSuccessLifeCure );
		}
		else
		{
			// ストーンで回復の場合
			access = new ApiAccess("user/cure/hp/index", opt, ApiSuccessLifeCure );
		}
		access.AddSaveResponseToken();
		AppMgrs.access.AccessSet(access);
	}

	private void ApiSuccessLifeCure( Access access, AppData resultData )
	{
		// decideAction gets the new life and its update date only when the reply's action data
		// contains life; the tracking call and the completion message run in both cases.
		if( resultData[ "action" ].ContainsKey( "life" ) )
		{
			int life = (int)resultData[ "action" ][ "life" ];
			System.DateTime lifeUpdateDate = (System.DateTime)resultData[ "action" ][ "life_update_date" ];
			decideAction( life, lifeUpdateDate );
		}

		APP_DEFINE.METAPS.TrackSpendStone(
			APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CURE_HP ,
			APP_DEFINE.SHOP.needCurePurchase);

		// 完了モーダルを表示させる
		DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.SHOP.SHOP_CURE_LIFE);
	}
	#endregion

	#region アイテム選択表示の切り替え
	private void SetItemButton()
	{
		bool existItem = false;

		//ユーザーのアイテム所有データをループ
		foreach( var item in Cache.user.userCureItemHaving.Values )
		{
			//ダイアログの回復タイプと一致し、所持数がある場合
			if ( cureType == item.mstCureItemData.itemType && item.itemCount != 0 )
			{
				existItem = true;
				break;
			}
		}
			
		//アイテム選択のグレーアウト
		UtilComponent.SetActive(spItemShadow, !existItem);
		UtilComponent.SetBoxCollider(itemCollider, existItem);
		base.ViewActionWillApper();
	}
	#endregion

	#region モーダル遷移処理
	private void CallOwn(ModalDisplayOption opt = null)
	{
	}

	private void CallCureItemShowModal()
	{
		// 回復アイテム選択画面へ
		DialogManager.Show<CureItemShowDialogController>(false)
			.SetTitle(MST_MESSAGE.ITEM.CURE_ITEM_SHOW_MODAL_TITLE)
			.SetDecideAction(args =>
			{
				CallOwn();
			});
	}
	#endregion
}
