/*
 * Copies the selected user card, master card and random flag from the display option without the
 * base board and label setup; Done and Cancel do nothing.
 */
using UnityEngine;

public class EventBIngoCardCheckModalController : EventBingoCardCommitModalBase {

	public UserBingoCardStatusData uBingoCard;


	public override void Init() {
		this.uBingoCard = this.bingoCommitDispOpt.selcetBingoCard;
		this.mBingoCard = this.bingoCommitDispOpt.mBingoCard;
		this.isRandomSelect = this.bingoCommitDispOpt.isRandomSelect;
	}
	public override void OnDone() {
	}
	public override void OnCancel() {
	}

}
