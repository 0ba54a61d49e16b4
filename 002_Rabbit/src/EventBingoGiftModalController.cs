/*
 * Opens the bingo gift list modal for one card. The option stores the card id, the user's card
 * status and whether clear items are shown. The controller hands these, with the status's list
 * data, to the gift list view and then marks itself prepared.
 */
using UnityEngine;

public class EventBingoGiftModalDisplayOption : ModalDisplayOption {
	public int cardId { get; private set; }
	public UserBingoCardStatusData userBingoStatus { get; private set; }
	public bool isDisplayClearItem { get; private set; }

	public EventBingoGiftModalDisplayOption(int cardId, UserBingoCardStatusData userBingoStatus, bool isDisplayClearItem) : base(PREFAB_PATH.MODAL.EVENT_BINGO_GIFT_LIST_MODAL) {
		this.cardId = cardId;
		this.userBingoStatus = userBingoStatus;
		this.isDisplayClearItem = isDisplayClearItem;
	}
}

public class EventBingoGiftModalController : ModalController {
	public EventBingoGiftListDataView eventGiftListDataView;

	protected override void ViewActionPrep() {
		EventBingoGiftModalDisplayOption modalOpt = modalDispOpt as EventBingoGiftModalDisplayOption;
		eventGiftListDataView.InitBingoGiftList(modalOpt.cardId, modalOpt.isDisplayClearItem, modalOpt.userBingoStatus.userBingoListData);
		ViewPreped();
	}
}
