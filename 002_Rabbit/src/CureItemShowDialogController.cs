/*
 * Shows the cure items the user holds of one item type, plus a paid-currency option, and lets the
 * user spend either to restore life. CreateItemList builds the rows: each item row gets
 * ConsumeCureItem as its use callback, and the currency row gets ShowConfirmModal. Both paths post
 * a server request. Its success handler shows a result message and, in every case but an unused
 * item with life still below max, calls Complete, which runs completeAction before hiding.
 * Subclasses can override the life values, item type, cost and handlers to reuse this flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CureItemShowDialogController : BaseDialogController {

	[SerializeField] UIGrid gridItem;
	[SerializeField] UIScrollView scrollView;
	[SerializeField] UILabel settlementLabel;
	public System.Action completeAction;
	/// <summary>
	/// A getter, so the value is read anew at each access rather than stored when the dialog opens.
	/// </summary>
	protected virtual int currentLife { get { return AppMgrs.scene.headerCtrl.userParamData.getCurrentHp; } }
	protected virtual int maxLife { get { return Cache.user.param.hpMax; } }
	protected virtual APP_DEFINE.ITEM.CURE_ITEM_TYPE itemType { get { return APP_DEFINE.ITEM.CURE_ITEM_TYPE.NOMAL; } }
	protected virtual int needStellaCount { get { return APP_DEFINE.SHOP.needCurePurchase; } }

	#region Dialog base methods.
	public override string Path {
		get { return "Prefabs/Dialog/CureItemShowDialog"; }
	}

	public override DialogController SetData(params object[] args) {
		int maxLife = GetArgs<int>(0, args);
		return this;
	}
	#endregion

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblTitle, MST_MESSAGE.ITEM.CURE_ITEM_SHOW_MODAL_TITLE);
		UtilComponent.SetLabel(settlementLabel, MST_MESSAGE.USER_TERM.ASCT_2);
		CreateItemList ();
		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		scrollView.ResetPosition();
		base.ViewActionWillApper();
	}

	private void CreateItemList() {
		// Only items the user has at least one of, and that match this dialog's itemType, are
		// listed.
		var curshot = Cache.user.userCureItemHaving.Values.Where(userData => userData.itemCount > 0 && userData.mstCureItemData.itemType == itemType).ToList();
		// Event items are ordered by the close date of their event in mstEventData, soonest first,
		// then by itemId.
		var eventList = curshot.Where(userData => userData.mstCureItemData.eventId > 0).OrderBy(userData => Cache.mst.mstEventData[userData.mstCureItemData.eventId].closeDate).ThenBy(userData => userData.mstCureItemData.itemId).ToList();
		var normalList = curshot.Where(userData => userData.mstCureItemData.eventId == 0).OrderBy(userData => userData.mstCureItemData.itemId).ToList();
		// eventList is extended in place, so shot is that same list with the normal items appended
		// after the event items.
		var shot = eventList;
		shot.AddRange (normalList);

		foreach (var item in shot) {
			var prefabObj = PrefabBehaviour.Load<SelectCureItemView> (PREFAB_PATH.PARTS.ITEM.SELECT_CURE_ITEM_VIEW, gridItem.transform, "item");
			// Current life is passed as a lambda so the row reads the value at the moment of use,
			// not when the row is built.
			prefabObj.Init (item, maxLife, () => currentLife, ConsumeCureItem);
			prefabObj.ViewWillApper(null);
		}

		// The currency row is added to the grid after every item row.
		var stellaObj = PrefabBehaviour.Load<SelectStellaView> (PREFAB_PATH.PARTS.ITEM.SELECT_CURE_STELLA_VIEW, gridItem.transform, "stella");
		stellaObj.Init (needStellaCount, ShowConfirmModal);
		stellaObj.ViewWillApper(null);
	}

	private void ConsumeCureItem(MstCureItemData mstCureItemData, int count) {
		// At full life no request is sent; the user only gets the max-life message.
		if (currentLife >= maxLife) {
			DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.SHOP.SHOP_MAX_LIFE, 0);
			return;
		}
		var param = CalculatingFormula.CureLifeParam(mstCureItemData);
		// Example: param 30, count 2, life 50 of 100 gives 60+50-100 = 10, below 30, so the
		// request is sent. With count 3 it gives 40, so one item fewer would already reach max and
		// the notice is shown instead.
		var overCureParam = param * count + currentLife - maxLife;
		if (overCureParam >= param) {
			DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.ITEM.USE_CURE_ITEM_NOTICE, 0);
			return;
		}
		var apiData = new Dictionary<object, object> () {
			{ "item_id", mstCureItemData.itemId },
			{ "item_count", count },
		};
		// event_id is added only for event items; normal items have eventId 0.
		if (mstCureItemData.eventId > 0) {
			apiData ["event_id"] = mstCureItemData.eventId;
		}
		var apiAccess = new ApiAccess ("user/cure/item/index", apiData,
		                                     (responseAccess, resultData) => ApiSuccessCureItem(responseAccess, resultData));
		apiAccess.AddSaveResponseToken ();
		AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	protected virtual void ApiSuccessCureItem(Access access, AppData resultData) {
		// Reads the amount actually restored from action.effect_value in the response, and pairs
		// it with the cached isMaxHp flag.
		var effectValue = (int)resultData ["action"] ["effect_value"];
		ShowSuccessDialog (effectValue, Cache.user.param.isMaxHp);
	}

	protected virtual void ShowSuccessDialog(int effectValue, bool isMaxLife) {
		// effect_value 0 means nothing was restored. At max life the dialog completes with the
		// max-life message; otherwise it stays open with the notice.
		if( effectValue == 0 ) {
			if (isMaxLife) {
				Complete ();
				DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.SHOP.SHOP_MAX_LIFE, 0);
			} else {
				DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.ITEM.USE_CURE_ITEM_NOTICE, 0);
			}
		} else {
			// Something was restored: full life gets the all-cured message, otherwise the restored
			// amount is formatted into the message.
			if (isMaxLife) {
				DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.ITEM.LIVE_CURE_ALL_LIFE, 0);
			} else {
				DialogManager.Show<MessageDialogController>(false).SetMessage (string.Format (MST_MESSAGE.ITEM.LIVE_CURE_LIFE, effectValue), 0);
			}
			Complete ();
		}
	}

	protected virtual void ShowConfirmModal() {
		// Below the required paidCoinSum, the purchase flow opens instead of the confirm dialog.
		if( Cache.user.param.paidCoinSum < APP_DEFINE.SHOP.needCurePurchase) {
			AppMgrs.purchase.PurchaseCheakModal(null);
		} else {
			var dialog = DialogManager.Show<CureConfirmDialogController>(false);
			// On decide the request is sent and this dialog hides at once, before the response
			// arrives.
			dialog.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_)=>{
				ConsumeStella();
				Hide();
				}, 0)
				.SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
		}
	}

	protected virtual void ConsumeStella() {
		// At full life no request is sent; Complete runs and the max-life message is shown.
		if (currentLife >= maxLife) {
			Complete ();
			DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.SHOP.SHOP_MAX_LIFE, 0);
			return;
		}
		var apiAccess = new ApiAccess ("user/cure/hp/index", null, 
		                                     (responseAccess, resultData) => ApiSuccessCureStella(responseAccess, resultData));
		AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	protected virtual void ApiSuccessCureStella(Access access, AppData resultData) {
		var effectValue = (int)resultData ["action"] ["effect_value"];
		// A zero effect_value still completes the dialog but skips spend tracking.
		if (effectValue == 0) {
			Complete ();
			DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.SHOP.SHOP_MAX_LIFE, 0);
			return;
		}
		APP_DEFINE.METAPS.TrackSpendStone(APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CURE_HP, APP_DEFINE.SHOP.needCurePurchase);
		Complete ();
		DialogManager.Show<MessageDialogController>(false).SetMessage (MST_MESSAGE.ITEM.LIVE_CURE_ALL_LIFE, 0);
	}

	protected void Complete() {
		// completeAction runs before Hide, while the dialog is still open.
		if (completeAction != null) {
			completeAction ();
		}
		Hide ();
	}

	/// <summary>
	/// 特定商取引法に基づく表示ボタンが押されたときの処理
	/// </summary>
	public void OnAsct() {
		DialogManager.Show<ScrollTextDialogController>(false)
			.SetData(ScrollTextDialogController.DisplayType.Type1)
			.SetMessage(MST_MESSAGE.USER_TERM.ASCT_ANDROID)
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE);
	}
}
