/*
 * Cure item dialog for event stamina. It gives the base dialog the event's stamina, max stamina,
 * item type and paid coin cost, and writes the life values the server returns into the
 * EventStamina object. Paying with coins runs the confirm dialog, then ConsumeStella, the
 * event/cure/life request, and ApiSuccessCureStella; using an item ends in ApiSuccessCureItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventStaminaCureItemDialogController : CureItemShowDialogController {
	// ==============================================
	// ■ CureItemShowDialogController定義 

	public override string Path { get { return "Prefabs/Dialog/Event/EventStaminaCureItemDialog"; } }

	// ==============================================

	private EventStamina eventStamina;

	// ==============================================
	// ■ CureItemShowDialogController定義

	protected override int currentLife { get { return eventStamina.stamina; } }
	protected override int maxLife { get { return eventStamina.maxStamina; } }
	protected override APP_DEFINE.ITEM.CURE_ITEM_TYPE itemType { get { return APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT; } }
	protected override int needStellaCount { get { return MST_CONFING.CURE_EVENT_LIFE_PAID_COIN; } }

	public override DialogController SetData(params object[] args) {
		// The EventStamina comes from argument index 1 and is stored before the base handles the
		// same arguments, so the life properties have a source by then.
		eventStamina = GetArgs<EventStamina>(1, args);
		return base.SetData(args);
	}

	protected override void ApiSuccessCureItem(Access access, AppData resultData) {
		var life = (int)resultData["action"]["life"];
		var lifeUpdateDate = (System.DateTime)resultData["action"]["life_update_date"];
		eventStamina.UpdateStamina(life, lifeUpdateDate);
		var recoverValue = (int)resultData["action"]["effect_value"];
		// Max counts as reached when stamina is at or above maxStamina, e.g. 5 of 5 after the
		// update.
		var isMaxLife = (eventStamina.stamina >= eventStamina.maxStamina);
		ShowSuccessDialog(recoverValue, isMaxLife);
	}

	protected override void ShowConfirmModal() {
		// When the paid coin sum is below the cost (say 3 against 5), the purchase check modal
		// opens instead of the confirm dialog.
		if (Cache.user.param.paidCoinSum < needStellaCount)
		{
			// CureItemも回復上限解放前はステラチャージへと誘導
			AppMgrs.purchase.PurchaseCheakModal(null);
		}
		else
		{
			DialogManager.Show<EventStaminaCureConfirmDialogController>().
				SetData(currentLife,maxLife).
				SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ => {
					Hide();
					ConsumeStella();
				}).
				SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
		}
	}

	protected override void ConsumeStella() {
		// Already at max (e.g. 5 of 5): Complete runs and a message is shown, and no request is
		// sent.
		if (currentLife >= maxLife) {
			Complete();
			// 消費しようとしてるにもかかわらずHPが最大。多重通信時の課金消費・アイテム消費
			DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.SHOP.SHOP_MAX_LIFE);
			return;
		}

		Dictionary<object, object> request = new Dictionary<object, object>();
		request["event_id"] = eventStamina.eventId;

		var api = new ApiAccess("event/cure/life", request, ApiSuccessCureStella);
		api.AddSaveResponseToken();
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	protected override void ApiSuccessCureStella(Access access, AppData resultData) {
		var life = (int)resultData["action"]["life"];
		var lifeUpdateDate = (System.DateTime)resultData["action"]["life_update_date"];
		eventStamina.UpdateStamina(life, lifeUpdateDate);
		// Stamina is written first, so eventStamina holds the server values before the base
		// handler runs.
		base.ApiSuccessCureStella(access, resultData);
	}
}
