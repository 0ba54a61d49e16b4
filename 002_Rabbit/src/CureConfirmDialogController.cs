/*
 * Confirms paying stones to restore stamina, and shows the stamina and stone counts before and
 * after. The three virtual properties supply the stamina and the price, so a subclass can reuse
 * the layout with other values. Decide and cancel each run their action once and hide the dialog.
 */
using UnityEngine;

/// <summary>
/// 購入確認ダイアログクラス
/// </summary>
public class CureConfirmDialogController : BaseDialogController
{
	[SerializeField] private UILabel beforeLifeLabel;
	[SerializeField] private UILabel beforeItemLabel;
	[SerializeField] private UILabel afterLifeLabel;
	[SerializeField] private UILabel afterItemLabel;
	[SerializeField] private UILabel AsctLabel;

	protected virtual int currentStamina { get { return Cache.user.param.currentHp; } }
	protected virtual int maxStamina { get { return Cache.user.param.hpMax; } }
	protected virtual int needStellaCount { get { return APP_DEFINE.SHOP.needCurePurchase; } }

	 public override string Path { get { return "Prefabs/Dialog/CureConfirmDialog"; } }

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblMessage, string.Format(MST_MESSAGE.SHOP.SHOP_PURCHASE_CURE, needStellaCount));
		UtilComponent.SetLabel(AsctLabel, MST_MESSAGE.USER_TERM.ASCT);
		UtilComponent.SetLabel(beforeLifeLabel, currentStamina);
		// The after value is shown as the current stamina and the maximum joined by a plus sign,
		// such as "20+100", not as their sum.
		UtilComponent.SetLabel(afterLifeLabel, (currentStamina + "+" + maxStamina));
								 
		UtilComponent.SetLabel(beforeItemLabel, string.Format(MST_MESSAGE.SHOP.HAVE_STELLA_FORMAT, Cache.user.param.paidCoinSum, Cache.user.param.paidCoin));
												
		// 支払い後の所持数を表示する
		System.Collections.Generic.List<int> afterConsumedStoneCountList = UtilComponent.GetAfterConsumedStoneCountList(needStellaCount, false);
		UtilComponent.SetLabel(afterItemLabel, string.Format(MST_MESSAGE.SHOP.REMAINING_STELLA_FORMAT, afterConsumedStoneCountList[0] + afterConsumedStoneCountList[1], afterConsumedStoneCountList[1]));

		ViewPreped();
	}

	public override void OnDecideButton()
	{
		// A tap that arrives when the dialog is no longer showing does nothing, so the action
		// cannot run twice.
		if (!IsShowing) { return; }

		if (this.decideAction != null) {
			this.decideAction();
		}

		Hide();
	}

	public override void OnCancelButton()
	{
		if (!IsShowing) { return; }

		if (this.cancelAction != null) {
			this.cancelAction();
		}

		Hide();
	}

	public void OnAsct()
	{
		 DialogManager.Show<ScrollTextDialogController>().SetData(ScrollTextDialogController.DisplayType.Type1).SetMessage(MST_MESSAGE.USER_TERM.ASCT_ANDROID).SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE);
	}
}
