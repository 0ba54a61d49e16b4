/*
 * Shows the bingo cards the player can pick for the current event and routes a pick either to
 * adding a card or to switching the active one. Prep takes the event id from the shared bingo
 * event data and the user card list from the display option. It then builds one card view per sort
 * slot for the selected character and the chosen map. A pick closes this modal; once it has
 * hidden, either the add-card commit modal opens from the event's asset bundle or a change request
 * is sent. Cancelling the commit modal reopens this modal with the same display option.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class EventBingoCardSelectModalController : ModalController {

	public int eventId;

	public UIGrid gridSelectCardParent;
	public APP_DEFINE.KeyValueGameObjectTable[] selectCardParentTable;
	public EventBingoCardDataView prefabBingoCardDataView;

	protected List<UserBingoCardStatusData> userBingoCardStateDataList;
	protected Action endCallback;

	public EventBingoCardSelectModalDisplayOption bingoCardSelectDispOpt {
		get { return (EventBingoCardSelectModalDisplayOption)this.modalDispOpt; }
	}


	protected override void ViewActionPrep() {

		eventId = BingoEventData.instance.eventId;

		userBingoCardStateDataList = bingoCardSelectDispOpt.userBingoCardStateDataList;

		CreateBingoCardInfo();

		ViewPreped();
	}

	void CreateBingoCardInfo() {

		// mapId holds the map number minus one, because cards are later matched against mapId + 1.
		int mapId = 0;
		if (!bingoCardSelectDispOpt.isBingoChange) {
			// Outside change mode the last key the enumeration yields is taken, and the +1 below
			// selects the map after it, e.g. keys 1 and 2 give mapId 2, so cards of map 3 are
			// listed.
			foreach (KeyValuePair<int, List<UserBingoCardStatusData>> item in BingoEventData.instance.userBingoList) {
				mapId = item.Key;
			}
			// With no user cards yet, the first story map entry minus one is used, so that map's
			// own cards are listed, e.g. map 1 gives mapId 0.
			if (BingoEventData.instance.userBingoList.Count <= 0) {
				Dictionary<int, MstEventBingoStoryMapData> eventBingoStoryMapData = Cache.mst.bingoStoryMapData[eventId];
				bool isMapSet = false;
				foreach (KeyValuePair<int, MstEventBingoStoryMapData> item in eventBingoStoryMapData) {
					if (!isMapSet) {
						isMapSet = true;
						mapId = item.Value.mapId - 1;
					}
				}
			}
		} else {
			// In change mode the active card's own map is listed.
			mapId = Cache.mst.eventBingoCard[eventId][BingoEventData.instance.activeBingoCardId].mapId - 1;
		}

		// ソートリストを作成
		IDictionary<int, Dictionary<int, MstEventBingoCardData>> sortList = new Dictionary<int, Dictionary<int, MstEventBingoCardData>>();
		foreach (KeyValuePair<int, MstEventBingoCardData> mBingoCardItem in Cache.mst.eventBingoCard[eventId]) {
			if (BingoEventData.instance.charaSelectId != mBingoCardItem.Value.charaType) {
				continue;
			}
			// ソートリストに親がいるかどうか
			if (!sortList.ContainsKey(mBingoCardItem.Value.sortNum)) {
				// A sort slot is created for every card of the character before the map check, so
				// a slot can stay empty and still get a view.
				sortList.Add(mBingoCardItem.Value.sortNum, new Dictionary<int, MstEventBingoCardData>());
			}
			// 現在のマップIDと同じかどうかチェック
			if (mBingoCardItem.Value.mapId != mapId + 1) {
				continue;
			}
			// すでに子が作成されていないかどうか
			if (!sortList[mBingoCardItem.Value.sortNum].ContainsKey(mBingoCardItem.Value.cardType)) {
				sortList[mBingoCardItem.Value.sortNum].Add(mBingoCardItem.Value.cardType, mBingoCardItem.Value);
			}
		}
		// The in-scene template is hidden; clones are made from it below.
		UtilComponent.SetActive(prefabBingoCardDataView, false);

		// ソートリストを元にビンゴカードを作成
		foreach (KeyValuePair<int, Dictionary<int, MstEventBingoCardData>> bingoCardType in sortList) {
			// 親のソートIDを取得
			int uiParent = bingoCardType.Key;
			Transform parent = (gridSelectCardParent != null) ? gridSelectCardParent.transform : gameObject.transform;
			// A table entry whose key equals the slot's sort number overrides the default parent,
			// which is the grid or this object.
			foreach (APP_DEFINE.KeyValueGameObjectTable beforeBirthdayObj in selectCardParentTable) {
				if (beforeBirthdayObj.Key == uiParent) {
					parent = beforeBirthdayObj.Value.transform;
					break;
				}
			}

			EventBingoCardDataView bingoCardDataView;
			// A template assigned in the inspector is cloned; without one, the view is loaded from
			// the prefab path.
			if (prefabBingoCardDataView != null) {
				bingoCardDataView = (EventBingoCardDataView)Instantiate(prefabBingoCardDataView);
				UtilComponent.ReParentTransform(bingoCardDataView.transform, parent);
			} else {
				bingoCardDataView = PrefabBehaviour.Load<EventBingoCardDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_BINGO_CARD_DATA_VIEW, parent);
			}
			bingoCardDataView.Init(bingoCardType.Value, this.SelectBingoCard);
			bingoCardDataView.CheckButtonActive(userBingoCardStateDataList);
			bingoCardDataView.ViewWillApper();
		}
		if (gridSelectCardParent != null) {
			gridSelectCardParent.Reposition();
		}
	}

	// ビンゴカード選択
	protected void SelectBingoCard(MstEventBingoCardData mBingoCard) {
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		UserBingoCardStatusData uBingoCard = null;
		// True leads to the add path. It stays true outside change mode, and in change mode it is
		// true only when the user does not yet hold the picked card.
		bool isAlreadyCard = true;
		if (bingoCardSelectDispOpt.isBingoChange) {
			for (int i = 0; i < userBingoCardStateDataList.Count; i++) {
				var userBingoCardStatusData = userBingoCardStateDataList[i];
				if (mBingoCard.bingoCardId == userBingoCardStatusData.bingoCardId) {
					uBingoCard = userBingoCardStatusData;
					break;
				}
			}
			isAlreadyCard = (uBingoCard == null);
		}

		// モーダルを閉じる
		if (isAlreadyCard) {
			AppMgrs.scene.HideModal(false, () => {
				this.AddBingoCard(mBingoCard);
			}, true);
		} else {
			AppMgrs.scene.HideModal(false, () => {
				this.ChangeBingoCard(mBingoCard, uBingoCard);
			});
		}
	}

	private void ChangeBingoCard(MstEventBingoCardData mBingoCard, UserBingoCardStatusData uBingoCard) {
		// Picking the card that is already active ends here after the modal has closed, and no
		// request is sent.
		if (BingoEventData.instance.activeBingoCardId == mBingoCard.bingoCardId) {
			return;
		}
		// ビンゴカードを変更
		IDictionary<object, object> requestParams = new Dictionary<object, object> {
				{ "event_id", eventId},
				{ "bingo_card_unique_id", uBingoCard.cardUniqueId}
			};

		string url = string.Format("event/{0}/bingo/change", eventId);
		ApiAccess api = new ApiAccess(url, requestParams,
			(ServerAccess _serverAccess, AppData _resultData) => {
				bingoCardSelectDispOpt.endCallback(uBingoCard.mBingoCardData);
			});
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void AddBingoCard(MstEventBingoCardData mBingoCard) {

		string fileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId);
		ModalDisplayOption modalDispOpt = new EventBingoCommitModalDisplayOption(mBingoCard, bingoCardSelectDispOpt.endCallback, bingoCardSelectDispOpt.isRandomSelect, bingoCardSelectDispOpt.isEffectSelect);

		// Cancel closes the commit modal and reopens this one from the same asset bundle, with its
		// original display option.
		modalDispOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption("やめる", APP_DEFINE.SE_ID.CANCEL, delegate (ModalDisplayOption _modalDispOpt) {
			AppMgrs.scene.HideModal(false, () => {
				AppMgrs.scene.ShowModalWithPrefab(this.modalDispOpt, fileName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BINGO_CARD_SELECT_MODAL, false, false);
			}, true);
		});

		AppMgrs.scene.ShowModalWithPrefab((ModalDisplayOption)modalDispOpt, fileName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BINGO_CARD_ADD_MODAL, false, false);
	}

}
