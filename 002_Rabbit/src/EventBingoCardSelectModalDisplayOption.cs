/*
 * Carries the select modal's mode flags and result callback. In change mode the user's card list
 * is taken from the shared bingo data for the active card's map, so an active card must exist at
 * that point; otherwise the list is null.
 */
using System;
using System.Collections.Generic;

public class EventBingoCardSelectModalDisplayOption : ModalDisplayOption {
	public List<UserBingoCardStatusData> userBingoCardStateDataList;
	public bool isBingoChange;
	public bool isRandomSelect;
	public bool isEffectSelect;
	public Action<MstEventBingoCardData> endCallback;

	public EventBingoCardSelectModalDisplayOption(Action<MstEventBingoCardData> endCallback, bool isBingoChange = false, bool isRandomSelect = false, bool isEffectSelect = false) : base(PREFAB_PATH.MODAL.EVENT_BINGO_CARD_SELECT_MODAL) {
		if (isBingoChange) {
			MstEventBingoCardData mActiveBingoCard = BingoEventData.instance.activeBingoCardStatusData.mBingoCardData;
			userBingoCardStateDataList = BingoEventData.instance.userBingoList[mActiveBingoCard.mapId];
		} else {
			userBingoCardStateDataList = null;
		}
		this.isRandomSelect = isRandomSelect;
		this.isEffectSelect = isEffectSelect;
		this.isBingoChange = isBingoChange;
		this.endCallback = endCallback;
	}
}
