/*
 * Runs the use flow for one life-restoring item. CheckLife finds the current and maximum life,
 * refuses when life is already full, and otherwise opens a count dialog whose decision calls
 * CureLife. CureLife sends the use request and sets isProcess until the server answers.
 * ApiCureSuccess picks the result message and runs the optional callback when that message is
 * dismissed. Normal items use the user's cached HP; event items first ask the server for the
 * event's life.
 */
using System;
using System.Collections.Generic;

namespace Rabbit.Model {
	public class CureItemModel {
		public CureItemModel(UserCureItemData _userCureItemData, Action _callback = null) {
			isProcess = false;
			userCureItemData = _userCureItemData;
			callback = _callback;
		}

		public bool isProcess { get; private set; }

		public void CheckLife() {
			// Item types other than these two do nothing.
			switch (userCureItemData.mstCureItemData.itemType) {
			case APP_DEFINE.ITEM.CURE_ITEM_TYPE.NOMAL:
				if (Cache.user.param.isMaxHp) {
					DialogManager.Show<MessageDialogController>(false)
						.SetMessage(MST_MESSAGE.SHOP.SHOP_MAX_LIFE, 0);
				} else {
					ShowCountSelectModal(Cache.user.param.currentHp, Cache.user.param.hpMax);
				}
				break;

			case APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT:
				var eventId = userCureItemData.mstCureItemData.eventId;
				Dictionary<object, object> requestParams;
				requestParams = new Dictionary<object, object>{
					{ "event_id", eventId }
				};
				// The maximum comes from the event master data, and the current value from the
				// response's action.life.
				var api = new ApiAccess("event/status/life", requestParams, (ServerAccess _, AppData _resutl) => {
					var mstEventData = Cache.mst.mstEventData[eventId];
					var currentLife = (int)_resutl["action"]["life"];
					if (mstEventData.maxStamina <= currentLife) {
						DialogManager.Show<MessageDialogController>(false)
							.SetMessage(MST_MESSAGE.SHOP.SHOP_MAX_LIFE, 0);
					} else {
						ShowCountSelectModal(currentLife, mstEventData.maxStamina);
					}
				});
				AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
				break;
			}
		}
		void ShowCountSelectModal(int _currentLife, int _maxLife) {
			DialogManager.Show<CureItemCountSelectDialogController>(false)
				.SetData(userCureItemData, _currentLife, _maxLife)
				.SetDecideAction((args) => CureLife((int) args[0]));
		}

		public void CureLife(int count) {
			// isProcess stays true until the request succeeds or fails, so callers can tell a
			// request is in flight.
			isProcess = true;
			var cureItemData = userCureItemData.mstCureItemData;
			IDictionary<object, object> requestParams = new Dictionary<object, object>{
				{ "item_id", cureItemData.itemId },
				{ "item_count", count }
			};
			var isEventLife = false;
			// Only items tied to an event (eventId above zero) send event_id and use the event
			// wording in the result message.
			if (cureItemData.eventId > 0) {
				requestParams["event_id"] = cureItemData.eventId;
				isEventLife = true;
			}
			var api = new ApiAccess("user/cure/item/index", requestParams,
				(server, result) => { ApiCureSuccess(result, isEventLife); },
				(_) => { isProcess = false; });
			api.AddSaveResponseToken();
			AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		}

		void ApiCureSuccess(AppData resultData, bool isEventLife) {
			isProcess = false;

			var message = string.Empty;
			var currentLife = (int)resultData["action"]["effect_value"];
			// An effect_value of 0 means nothing was restored, so the message depends on whether
			// user HP is already at max.
			if (currentLife == 0) {
				if (Cache.user.param.hp >= Cache.user.param.hpMax) {
					message = MST_MESSAGE.SHOP.SHOP_MAX_LIFE;
				} else {
					message = MST_MESSAGE.ITEM.USE_CURE_ITEM_NOTICE;
				}
			} else if (Cache.user.param.hp < Cache.user.param.hpMax) {
				message = string.Format(MST_MESSAGE.ITEM.LIVE_CURE_LIFE, currentLife);
			} else if (Cache.user.param.hp < Cache.user.param.hpMax || isEventLife) {
				message = string.Format(MST_MESSAGE.ITEM.LIVE_CURE_LIFE, currentLife);
			} else {
				message = MST_MESSAGE.ITEM.LIVE_CURE_ALL_LIFE;
			}

			DialogManager.Show<MessageDialogController>(false)
				.SetMessage(message, 0)
				.SetDecideAction(_ => callback?.Invoke());
		}

		UserCureItemData userCureItemData;
		Action callback;
	}
}
