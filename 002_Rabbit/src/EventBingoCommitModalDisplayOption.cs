/*
 * Carries the card to commit, its flags and the result callback; the event id is read from the
 * shared bingo data at construction. The selected card, active card and status list are not set
 * here and are left for the caller.
 */
using System;
using System.Collections.Generic;

public class EventBingoCommitModalDisplayOption : ModalDisplayOption {
	public int eventId;
	public MstEventBingoCardData mBingoCard;
	public UserBingoCardStatusData selcetBingoCard;
	public UserBingoCardStatusData activeBingoCard;
	public List<UserBingoCardStatusData> userBingoCardStatusDataList;
	public bool isRandomSelect;
	public bool isEffectSelect;
	public Action<MstEventBingoCardData> endCallback;

	public EventBingoCommitModalDisplayOption(MstEventBingoCardData mBingoCard, Action<MstEventBingoCardData> endCallback, bool isRandomSelect = false, bool isEffectSelect = false) : base(string.Empty) {
		eventId = BingoEventData.instance.eventId;
		this.mBingoCard = mBingoCard;
		this.isRandomSelect = isRandomSelect;
		this.isEffectSelect = isEffectSelect;
		this.endCallback = endCallback;
	}
}
