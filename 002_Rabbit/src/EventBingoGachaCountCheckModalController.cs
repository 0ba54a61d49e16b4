/*
 * Lets the player choose between a single draw and a multi-draw for a bingo gacha. The display
 * option copies the gacha data, item data, held count and cancel callback from the tapped
 * EventGachaDataView. The controller sizes the multi button from how many draws the held items
 * cover, capped at MULTI_MAX_COUNT. On a press it hides itself and then opens either the cost
 * confirmation modal, whose DONE runs pushCallback with the chosen count, or a not-enough-items
 * message.
 */
using UnityEngine;

public class EventBingoGachaCountCheckModalDisplayOption : ModalDisplayOption {
	public EventGachaDataView eventGachaData { get; private set; }
	public MstEventBingoGachaData gachaData { get; private set; }
	public UserEventItemData userItemData { get; private set; }
	public int userHavingCount { get; private set; }
	public System.Action<MstEventBingoGachaData, int> pushCallback { get; private set; }
	public System.Action cancelCallback { get; private set; }

	public EventBingoGachaCountCheckModalDisplayOption(EventGachaDataView eventGachaData, System.Action<MstEventBingoGachaData, int> pushCallback) : base(string.Empty) {
		this.eventGachaData = eventGachaData;
		this.gachaData = eventGachaData.gachaData;
		this.userItemData = eventGachaData.userItemData;
		this.userHavingCount = eventGachaData.userHavingCount;
		this.pushCallback = pushCallback;
		this.cancelCallback = eventGachaData.cancelCallback;
	}
}

public class EventBingoGachaCountCheckModalController : ModalController {
	public UIGrid gridButton;
	public GameObject objMultButton;
	public UILabel lblMultiCount;

	public int MULTI_MAX_COUNT = 10;

	private EventBingoGachaCountCheckModalDisplayOption evModalOpt {
		get {
			return modalDispOpt as EventBingoGachaCountCheckModalDisplayOption;
		}
	}
	
	protected override void ViewActionWillApper() {
		base.ViewActionWillApper();

		int multiCount = GetMultiCount();
		// With one or zero affordable draws the multi button is hidden and its label is set to a
		// fixed two-draw text. Otherwise the label shows the capped count, for example 7.
		if(multiCount <= 1) {
			UtilComponent.SetActive(objMultButton, false);
			UtilComponent.SetLabel(lblMultiCount, "２回引く");
		} else {
			UtilComponent.SetActive(objMultButton, true);
			UtilComponent.SetLabel(lblMultiCount, string.Format("{0}回引く", multiCount));
		}
		gridButton.Reposition();
	}

	private int GetMultiCount() {
		// Integer division, and useItemQuantity must be non-zero: 25 held at 3 per draw gives 8,
		// while 40 held at 3 gives 13, which is capped to 10 below.
		int multiCount = evModalOpt.userHavingCount / evModalOpt.gachaData.useItemQuantity;
		if(multiCount > MULTI_MAX_COUNT) {
			multiCount = MULTI_MAX_COUNT;
		}
		return multiCount;
	}

	public void OnSingle() {
		FinalCheck(1);
	}

	public void OnMulti() {
		FinalCheck(GetMultiCount());
	}

	private void FinalCheck(int n) {
		if(isProcess) {
			return;
		}

		// n is 1 for a single draw or the capped multi count, so for example 10 draws at 3 each
		// needs 30 items.
		int useItemCount = evModalOpt.gachaData.useItemQuantity * n;

		//いったんモーダル隠して、所持数不足は別モーダルで知らせる
		AppMgrs.scene.HideModal(true, () => {
			// The confirmation opens when the holding covers the cost; a cost of zero or less also
			// passes, for example OnMulti with a multi count of 0.
			if(evModalOpt.userHavingCount >= useItemCount || useItemCount <= 0) {
				EventBingoGachaConfilmModalDisplayOption modalOpt = new EventBingoGachaConfilmModalDisplayOption(evModalOpt.gachaData, evModalOpt.userItemData, n);
				// DONE hands the gacha and the chosen count back through pushCallback, which is
				// how the choice reaches the modal that opened this one.
				modalOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(BTN_TYPE.DONE, () => evModalOpt.pushCallback(evModalOpt.gachaData, n));
				// Both follow-up modals reuse this modal's CANCEL action, so cancelling either one
				// runs the same handler the opener set.
				modalOpt.action[BTN_TYPE.CANCEL] = modalDispOpt.action[BTN_TYPE.CANCEL];

				string bundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, evModalOpt.gachaData.eventId);
				AppMgrs.scene.ShowModalWithPrefab(modalOpt, bundlePath, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BINGO_GACHA_CONFILM_MODAL);
			} else {
				ModalDisplayOption modalOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
				modalOpt.option["message"] = MESSAGE_DEFINE.MODAL.NOT_ENOUGH_ITEM;
				modalOpt.action[BTN_TYPE.CANCEL] = modalDispOpt.action[BTN_TYPE.CANCEL];
				AppMgrs.scene.ShowModal(modalOpt);
			}

		});
	}
}
