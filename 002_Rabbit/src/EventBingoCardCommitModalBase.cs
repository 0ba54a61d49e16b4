/*
 * Shared base for the bingo commit modals. On prepare it takes the event id from the display
 * option. Init then reads the card and flags, picks the card's main reward, builds the board and
 * fills in the name labels. Subclasses override Init, SetBingoCardInfo, OnDone and OnCancel, and
 * call ApiBingoChange to send a request that, on success, closes the modal and reports the card to
 * endCallback.
 */
using System.Collections.Generic;

public class EventBingoCardCommitModalBase : ModalController {

	public UILabel lblJapanName;
	public UILabel lblEnglishName;
	public UILabel lblContents;

	public MstEventBingoCardData mBingoCard { get; protected set; }
	public MstEventBingoListData itemData { get; protected set; }

	protected bool isRandomSelect;
	protected bool isEffectSelect;

	public EventBingoBoardDataView bingoBoardObj;

	public EventBingoCommitModalDisplayOption bingoCommitDispOpt {
		get { return (EventBingoCommitModalDisplayOption)this.modalDispOpt; }
	}

	protected int eventId;
	protected override void ViewActionPrep() {

		// eventId must be set before Init, which passes it to the board.
		eventId = bingoCommitDispOpt.eventId;
		Init();

		ViewPreped();
	}

	public virtual void Init() {
		isRandomSelect = this.bingoCommitDispOpt.isRandomSelect;
		isEffectSelect = this.bingoCommitDispOpt.isEffectSelect;
		mBingoCard = this.bingoCommitDispOpt.mBingoCard;

		itemData = mBingoCard.GetMainRewardItem();

		bingoBoardObj.InitBingoBoard(eventId, mBingoCard.bingoCardId, null, isRandomSelect, isEffectSelect);
		SetBingoCardInfo();
	}

	public virtual void SetBingoCardInfo() {
		if (itemData.dropType == APP_DEFINE.DROP_TYPE.CHARA) {
			MstCharaData mChara = Cache.mst.chara[itemData.itemId];
			UtilComponent.SetLabel(lblJapanName, mChara.mstProfile.name);
			// A character reward shows the first and family names joined by one space, e.g. first
			// name A and family name B give "A B".
			UtilComponent.SetLabel(lblEnglishName, string.Format("{0} {1}", mChara.mstProfile.firstName, mChara.mstProfile.familyName));
			UtilComponent.SetActive(lblEnglishName, true);
		} else {
			UtilComponent.SetLabel(lblJapanName, itemData.itemName);
			UtilComponent.SetActive(lblEnglishName, false);
		}


	}

	public virtual void OnDone() {

	}

	public virtual void OnCancel() {

	}

	protected void ApiBingoChange(string url, IDictionary<object, object> requestParams) {
		// isProcess blocks a second request while one is pending; the counter is lowered only
		// after the modal has hidden.
		if (isProcess) {
			return;
		}
		ProcessIncrement();

		ApiAccess api = new ApiAccess(url, requestParams, ApiSuccessBingoList);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	void ApiSuccessBingoList(ServerAccess serverAccess, AppData resultData) {

		AppMgrs.scene.HideModal(false, () => {
			ProcessDecrement();
			if (bingoCommitDispOpt.endCallback != null) {
				bingoCommitDispOpt.endCallback(mBingoCard);
			}
		});
	}
}
