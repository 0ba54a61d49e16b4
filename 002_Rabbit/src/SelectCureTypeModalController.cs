/*
 * Lets the player restore stamina either by paying stones or by using a cure item, for the normal
 * or event type given by "cureType". On appearing, it loads the owned cure items unless
 * "isGetCureItemApi" says they are already cached. It then greys out the item button when no item
 * of that type has a nonzero count. Both paths end in confirm modals whose done button calls
 * ApiLifeCure, which picks the endpoint from selectItemId and cureType and reports the new stamina
 * through cureCallback. Cancelling reshows this modal through CallOwn with the cached flag set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SelectCureTypeModalController : ModalController {

	public UISprite spItemShadow;
	public BoxCollider itemCollider;

	/// <summary>
	/// Set to true through the option by CallOwn, so a reshow skips fetching the owned items again.
	/// </summary>
	private bool isGetCureItemApi = false;
	private int eventId;

	/// <summary>
	/// Zero means no item is chosen, which sends ApiLifeCure to a stone endpoint. OnDone stores the
	/// chosen id.
	/// </summary>
	private int selectItemId = 0;
	private APP_DEFINE.ITEM.CURE_ITEM_TYPE cureType = APP_DEFINE.ITEM.CURE_ITEM_TYPE.NOMAL;

	public SelectCureTypeModalDisplayOption cureTypeModalDispOpt {
		get { return prefabDispOpt as SelectCureTypeModalDisplayOption; }
	}

	protected override void ViewActionWillApper(){
		// Reset on each appearance so that a stone cure, after coming back from the item list,
		// does not carry an earlier item id.
		selectItemId = 0;
		if( cureTypeModalDispOpt.option.ContainsKey("isGetCureItemApi") ){
			isGetCureItemApi = (bool)cureTypeModalDispOpt.option["isGetCureItemApi"];
		}
		cureType = (APP_DEFINE.ITEM.CURE_ITEM_TYPE)( (int)cureTypeModalDispOpt.option["cureType"] );
		if( cureType == APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT ){
			// Read only for event cures. For normal cures it keeps its previous value (0 at first)
			// and is still passed to the item list modal.
			eventId = (int)cureTypeModalDispOpt.option["eventId"];
		}
		if( !isGetCureItemApi ){
			ApiGetHaveItem();
		}else{
			SetItemButton();
		}
	}

	/// <summary>
	/// 石でスタミナ回復
	/// </summary>
	public void OnStera(){
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
		var stone = Cache.user.param.paidCoinSum;
		// Players with fewer stones than the cost go to the purchase check flow, and this method
		// stops.
		if ( stone < APP_DEFINE.SHOP.needCurePurchase ){ AppMgrs.purchase.PurchaseCheakModal(); return; }

		ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.PURCHASE_CHECK_MODAL, false);
		if (modalDispOpt == null) return;

		//各回復
		if( cureType == APP_DEFINE.ITEM.CURE_ITEM_TYPE.NOMAL ){
			modalDispOpt.option["title"]   = string.Format ( MESSAGE_DEFINE.MODAL.SHOP_PURCHASE_CURE , APP_DEFINE.SHOP.needCurePurchase);
			// The message shows the current stones and the balance after paying. For example, 10
			// stones and a cost of 5 show 10 and 5.
			modalDispOpt.option["message"] = string.Format ( MESSAGE_DEFINE.MODAL.SHOP_MY_PURCHASE_STONE, stone, (stone - APP_DEFINE.SHOP.needCurePurchase) );
		}else{
			// Event stamina uses needEventCurePurchase as its cost in both the title and the
			// balance.
			modalDispOpt.option["title"]   = string.Format ( MESSAGE_DEFINE.MODAL.SHOP_PURCHASE_CURE , APP_DEFINE.SHOP.needEventCurePurchase);
			modalDispOpt.option["message"] = string.Format ( MESSAGE_DEFINE.MODAL.SHOP_MY_PURCHASE_STONE, stone, (stone - APP_DEFINE.SHOP.needEventCurePurchase) );
		}

		//はい
		modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(
			MESSAGE_DEFINE.SHOP.SHOP_CURE,
			APP_DEFINE.SE_ID.DONE,
			(ModalDisplayOption cureSteraDispOpt) => {
				ApiLifeCure();
			}
		);
		//キャンセル
		modalDispOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
			MESSAGE_DEFINE.BUTTON.CANCEL,
			APP_DEFINE.SE_ID.CANCEL,
			this.CallOwn
		);
		//ダイアログ
		AppMgrs.scene.ShowModal(modalDispOpt);
	}

	/// <summary>
	/// アイテムでスタミナ回復
	/// </summary>
	public void OnItem(){
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
		CallCureItemShowModal ();
	}

	/// <summary>
	/// アイテムを選択した後の処理
	/// </summary>
	/// <param name="selectItemId">Select item identifier.</param>
	public void OnDone(int selectItemId){
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		this.selectItemId = selectItemId;
		//選択アイテム
		UserCureItemData selectCureItem = Cache.user.userCureItemHaving[this.selectItemId];

		ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.PURCHASE_CHECK_MODAL, false);
		modalDispOpt.option["title"]   = string.Format( MESSAGE_DEFINE.MODAL.SHOP_ITEM_CURE 			, selectCureItem.mstCureItemData.itemName, CalculatingFormula.CureLifeParam( selectCureItem.mstCureItemData ));
		// Shows the item count now and after using one, for example 3 and 2.
		modalDispOpt.option["message"] = string.Format( MESSAGE_DEFINE.MODAL.SHOP_MY_PURCHASE_STONE	, selectCureItem.itemCount, selectCureItem.itemCount - 1);
		modalDispOpt.option["cureItem"] = selectCureItem.mstCureItemData;		//回復アイテムを渡しす
		//はい
		modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(
			MESSAGE_DEFINE.BUTTON.DONE,
			APP_DEFINE.SE_ID.DONE,
			(ModalDisplayOption cureSelectDispOpt) => {
				ApiLifeCure();
			}
		);
		//戻る
		modalDispOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
			MESSAGE_DEFINE.BUTTON.BACK,
			APP_DEFINE.SE_ID.CANCEL,
			(ModalDisplayOption cancelDispOpt) =>{ AppMgrs.scene.HideModal(false, () => CallCureItemShowModal(), true); }
		);
		//ダイアログ
		AppMgrs.scene.ShowModal(modalDispOpt);
		return;
	}

	private void ApiGetHaveItem() {
		IDictionary<dynamic,dynamic> param = new Dictionary<dynamic, dynamic> () {
		};
		ApiAccess access = new ApiAccess ("user/item/list/cure" , param , ApiSuccessGetHaveItem );
		AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessGetHaveItem(Access access, AppData resultData) { 
		// Only the item_list part of the response goes into the cache before the buttons are
		// updated.
		AppData action = resultData ["action"]["item_list"];
		//持ってるアイテム取得
		Cache.user.SetUseCureItemData (action);
		SetItemButton ();
	}

	/// <summary>
	/// スタミナ回復api
	/// </summary>
	private void ApiLifeCure () {

		IDictionary<dynamic,dynamic> param = new Dictionary<dynamic, dynamic> () {
		};

		ApiAccess access;
		// A chosen item takes priority over the event check, so an item cure for event stamina
		// goes to the item endpoint with event_id added. Stone cures split by cure type between
		// the event and normal endpoints.
		if( selectItemId != 0 ){
			if( cureType == APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT ){ param.Add("event_id",eventId); }
			param.Add( "item_id", selectItemId );
			access = new ApiAccess ("user/cure/item/index"  , param, ApiSuccessLifeCure );
		}else if( cureType == APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT ){
			param.Add("event_id",eventId);
			access = new ApiAccess ("event/cure/life"  , param, ApiSuccessLifeCure );
		}else{
			access = new ApiAccess ("user/cure/hp/index"  , param, ApiSuccessLifeCure );
		}
		AppMgrs.access.AccessSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessLifeCure(Access access, AppData resultData) {
		int cudLife;
		DateTime udpLife;
		// When the response has no life key, the callback is skipped but the message modal below
		// still appears.
		if( resultData ["action"].ContainsKey ("life") ){
			//回復後のstamina
			cudLife = (int)resultData["action"]["life"];
			//回復時間
			udpLife = (DateTime)resultData["action"]["life_update_date"];

			//回復確定通知
			cureTypeModalDispOpt.cureCallback(cudLife,udpLife);
		}

		// Reports needCurePurchase to tracking after each successful cure response.
		APP_DEFINE.METAPS.TrackSpendStone ( APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CURE_HP, APP_DEFINE.SHOP.needCurePurchase );		//回復消化

		ModalDisplayOption modalDispOpt = new ModalDisplayOption( PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
		modalDispOpt.option["message"]  = MESSAGE_DEFINE.MODAL.SHOP_CURE_LIFE;
		AppMgrs.scene.ShowModal(modalDispOpt);
	}


	/// <summary>
	/// アイテムを持っているかをチェックしてボタン制御
	/// </summary>
	private void SetItemButton() {
		bool isHaveCureItem = false;
		foreach(UserCureItemData data in Cache.user.userCureItemHaving.Values){
			// Only items of this modal's cure type with a nonzero count enable the button. The
			// loop stops at the first match.
			if( data.mstCureItemData.itemType == cureType && data.itemCount != 0 ){
				isHaveCureItem = true;
				break;
			}
		}
		//シャドウ演出
		UtilComponent.SetActive (spItemShadow, !isHaveCureItem);
		//ボタン制御
		UtilComponent.SetBoxCollider (itemCollider, isHaveCureItem);
		// base.ViewActionWillApper runs here, after the cache is ready, whether reached directly
		// or from the item API callback.
		base.ViewActionWillApper ();
	}

	private void CallOwn(ModalDisplayOption opt) {
		//isGetCureItemFlgをtrueにして遷移
		AppMgrs.scene.HideModal(false, () =>{ 
			//遷移
			cureTypeModalDispOpt.option ["isGetCureItemApi"] = true;
			AppMgrs.scene.ShowModal (cureTypeModalDispOpt);
		}, true);
	}

	/// <summary>
	/// 回復一覧モーダルを表示
	/// </summary>
	private void CallCureItemShowModal () {
		CureItemShowModalDisplayOption cureShowModalDispOpt = new CureItemShowModalDisplayOption(PREFAB_PATH.MODAL.CURE_SHOW_ITEM_MODAL, false);
		// The list modal gets the cure type and event id, and a selection there calls OnDone with
		// the chosen item id.
		cureShowModalDispOpt.option ["itemType"] = cureType;
		cureShowModalDispOpt.option ["eventId"] = eventId;
		cureShowModalDispOpt.SetSelectCureItemCallback (OnDone);
		//戻る
		cureShowModalDispOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
			MESSAGE_DEFINE.BUTTON.BACK,
			APP_DEFINE.SE_ID.CANCEL,
			this.CallOwn
		);
		//ダイアログ
		AppMgrs.scene.ShowModal(cureShowModalDispOpt);
	}
}
