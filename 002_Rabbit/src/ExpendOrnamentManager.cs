/*
 * Handles raising the player's ornament limit. It checks the limit and paid coin balance, shows a
 * confirmation dialog with the costs and the new limit, calls the increment API, and on success
 * tracks the spend, shows a message and runs an optional callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpendOrnamentManager : MonoBehaviour {

	/// <summary>
	/// Optional, may be null. It runs only after a successful increment.
	/// </summary>
	private System.Action expendAction;

	public ExpendOrnamentManager(System.Action action = null) {
		this.expendAction = action;
	}

	public void OrnamentExtensionModal(int userOrnamentMaxCount) {

		// At or above the maximum, only a message is shown.
		if(userOrnamentMaxCount >= MST_CONFING.MAX_ORNAMENT) {
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.SHOP_MAX_ORNAMENT);
			return;
		}

		int paidCoinSum = Cache.user.param.paidCoinSum;
		// Without enough paid coins, the purchase flow opens instead and no API call is made.
		if (paidCoinSum < MST_CONFING.INCREMENT_MAX_ORNAMENT_PAID_COIN) {
			AppMgrs.purchase.PurchaseCheakModal();
		} else {
			// The first two entries are added together for display, and the second is also shown
			// on its own.
			List<int> consumeStone = UtilComponent.GetAfterConsumedStoneCountList(MST_CONFING.INCREMENT_MAX_ORNAMENT_PAID_COIN, false);
			ExtensionDialogController dialog = DialogManager.Show <ExtensionDialogController>(false).SetTitle(string.Format (MST_MESSAGE.SHOP_PUECHASE_ORNAMENT, MST_CONFING.INCREMENT_MAX_ORNAMENT_PAID_COIN)).SetDecideButton (MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (object[] _) => {
				// Sent only when the player confirms. The response goes to
				// ApiSuccessOrnamentIncrement.
				ApiAccess api = new ApiAccess ("user/hall/ornament/increment", null, ApiSuccessOrnamentIncrement);
				api.AddSaveResponseToken ();
				AppMgrs.access.AccessSet (api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			}) as ExtensionDialogController;
			// Shows the current and new limit; for example 100 and an increment of 10 read 100 and
			// 110.
			dialog.charaText.SetLabel (string.Format (MST_MESSAGE.SHOP.SHOP_MY_PURCHASE_ORNAMENT, userOrnamentMaxCount, userOrnamentMaxCount + MST_CONFING.INCREMENT_MAX_ORNAMENT));
			dialog.parchesText.SetLabel (string.Format (MST_MESSAGE.SHOP.SHOP_CONSUME_STONE, paidCoinSum,Cache.user.param.paidCoin, consumeStone[0] + consumeStone[1], consumeStone[1]));
			dialog.extensionCountText.SetLabel (MST_MESSAGE.SHOP.SHOP_EXTENSION_ORNAMENT);
		}
	}

	void ApiSuccessOrnamentIncrement (Access access, AppData resultData) {
		APP_DEFINE.METAPS.TrackSpendStone(APP_DEFINE.METAPS.SUBCATEGORY_ORNAMENT_INCREMENT, MST_CONFING.INCREMENT_MAX_ORNAMENT_PAID_COIN);
		DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.SHOP_EXTENTION_ORNAMENT);
		// リストを更新する
		if (this.expendAction != null) {
			this.expendAction();
		}
	}
}
