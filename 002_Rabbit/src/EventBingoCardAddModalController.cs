/*
 * Commit modal that adds a bingo card. It extends the base setup with a gift list and the card
 * text, and on Done posts the card's event, type, id and map to the addstory endpoint.
 */
using System.Collections.Generic;

public class EventBingoCardAddModalController : EventBingoCardCommitModalBase {

	public EventBingoGiftListDataView giftListDataView;

	public override void Init() {
		base.Init();
		if (giftListDataView != null) {
			// The gift list reference is optional; when it is set, it is filled for this card.
			giftListDataView.InitBingoGiftList(mBingoCard.bingoCardId, isRandomSelect == false, null);
		}
	}

	public override void SetBingoCardInfo() {
		base.SetBingoCardInfo();
		UtilComponent.SetLabel(lblContents, mBingoCard.cardText);
	}


	public override void OnDone() {
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		const string BINGO_CARD_ADD_MODAL_URL = "event/{0}/bingo/addstory";
		IDictionary<object, object> requestParams = new Dictionary<object, object> {
			{ "event_id", eventId},
			{ "card_type", mBingoCard.cardType},
			{ "bingo_card_id", mBingoCard.bingoCardId},
			{ "map_id", mBingoCard.mapId},
		};
		string url = string.Format(BINGO_CARD_ADD_MODAL_URL, eventId);
		ApiBingoChange(url, requestParams);
	}

	public override void OnCancel() {
	}
}
