/*
 * Lists the bingo gachas in targetGachaDict, one EventGachaDataView cloned per entry from a hidden
 * template. It also fills a combined rate list from the master item data of each distinct
 * bingoGachaDataId. Pressing a gacha raises the process count and opens the count-check modal;
 * that modal's CANCEL lowers the count again. A confirmed draw arrives in StartExec, which passes
 * the gacha and count to selectDataCallback and then runs this modal's DONE action or hides it.
 * OnPushedCancel closes the modal the same way through CANCEL.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventBingoGachaModalDisplayOption : ModalDisplayOption {
	public IDictionary<int, MstEventBingoGachaData> targetGachaDict { get; private set; }
	public System.Action<MstEventBingoGachaData, int> selectDataCallback { get; private set; }

	public EventBingoGachaModalDisplayOption(IDictionary<int, MstEventBingoGachaData> targetGachaDict, System.Action<MstEventBingoGachaData, int> selectDataCallback) : base(string.Empty) {
		this.targetGachaDict = targetGachaDict;
		this.selectDataCallback = selectDataCallback;
	}
}

public class EventBingoGachaModalController : ModalController {
	public EventGachaDataView prfabGachaDataView;
	public UIGrid grid;
	public Transform makeObjRoot;
	public EventGachaRatioListDataView gachaRatioDataView;

	protected override void ViewActionWillApper() {
		EventBingoGachaModalDisplayOption modalOpt = modalDispOpt as EventBingoGachaModalDisplayOption;

		InitGachaDataView(modalOpt.targetGachaDict);
		List<MstEventBingoGachaData> list = new List<MstEventBingoGachaData>();
		foreach(var data in modalOpt.targetGachaDict) {
			list.Add(data.Value);
		}
		InitGachaRatioDataView(list);
		base.ViewActionWillApper();
	}

	private void InitGachaDataView(IDictionary<int, MstEventBingoGachaData> targetGachaDict) {
		// The template itself stays hidden; only the clones made below are shown.
		UtilComponent.SetActive(prfabGachaDataView, false);
		IDictionary<int, UserEventItemData> eventItemDatas = BingoEventData.instance.userItemHaving;
		foreach(var data in targetGachaDict) {
			EventGachaDataView gachaDataView = UnityEngine.Object.Instantiate(prfabGachaDataView);
			UtilComponent.ReParentTransform(gachaDataView.transform, makeObjRoot);
			UserEventItemData haveData = null;
			// With no holding data, or no entry for the gacha's use item, the view receives null
			// item data.
			if(eventItemDatas != null) {	
				if(eventItemDatas.ContainsKey(data.Value.useItemId)) {
					haveData = eventItemDatas[data.Value.useItemId];
				}
			}
			// Each view gets OnPushedExec and OnPushedCancel, so presses on any listed gacha come
			// back to this controller.
			gachaDataView.InitGachaDataView(data.Value, haveData, OnPushedExec, OnPushedCancel);
			UtilComponent.SetActive(gachaDataView, true);
		}
	}

	private void InitGachaRatioDataView(List<MstEventBingoGachaData> targetGachaList) {
		if(gachaRatioDataView == null) {
			return;
		}
		// Rates are merged by the inner key of the master table; for example, if two gachas'
		// tables both have key 3, both lists are appended under key 3.
		IDictionary<int, List<MstEventBingoGachaItemData>> setData = new Dictionary<int, List< MstEventBingoGachaItemData>>();
		List<int> doneList = new List<int>();
		foreach(var gachaData in targetGachaList) {
			// A bingoGachaDataId shared by several gachas is merged only once, so its items are
			// not added twice.
			if(doneList.Contains(gachaData.bingoGachaDataId)) {
				continue;
			}
			doneList.Add(gachaData.bingoGachaDataId);
			if(Cache.mst.bingoGachaItemData.ContainsKey(gachaData.bingoGachaDataId)) {
				IDictionary<int, List<MstEventBingoGachaItemData>> dict = Cache.mst.bingoGachaItemData[gachaData.bingoGachaDataId];
				foreach(var d in dict) {
					if(!setData.ContainsKey(d.Key)) {
						setData.Add(d.Key, new List<MstEventBingoGachaItemData>());
					}
					foreach(var d2 in d.Value) {
						setData[d.Key].Add(d2);
					}
				}
			}
		}
		gachaRatioDataView.InitGachaRatio(setData);
	}

	private void OnPushedExec(EventGachaDataView gachaDataView) {
		if(isProcess) {
			return;
		}
		// The count stays raised while the count-check modal is open, which blocks repeated
		// presses until its CANCEL or StartExec lowers it.
		ProcessIncrement();
		//確認モーダルへ以降
		EventBingoGachaCountCheckModalDisplayOption modalOpt = new EventBingoGachaCountCheckModalDisplayOption(gachaDataView, StartExec);

		string bundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, gachaDataView.gachaData.eventId);
		modalOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(string.Empty, APP_DEFINE.SE_ID.CANCEL, (modalBtnOpt) => {
			ProcessDecrement();
		});
		AppMgrs.scene.ShowModalWithPrefab(modalOpt, bundlePath, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BINGO_GACHA_COUNT_CHECK_MODAL);
	}

	private void StartExec(MstEventBingoGachaData gachaData, int count) {
		EventBingoGachaModalDisplayOption modalOpt = modalDispOpt as EventBingoGachaModalDisplayOption;

		if(modalOpt.selectDataCallback != null) {
			modalOpt.selectDataCallback.Invoke(gachaData, count);
		}

		// This balances the increment made in OnPushedExec before this modal closes.
		if(isProcess) {
			ProcessDecrement();
		}
		// A DONE action supplied by the opener decides how the modal closes. Without one, the
		// modal hides itself using its own system and continuity flags.
		if(modalDispOpt.action.ContainsKey(BTN_TYPE.DONE)) {
			modalDispOpt.action[BTN_TYPE.DONE].Done();
		} else {
			AppMgrs.scene.HideModal(modalDispOpt.IsSystemModal, null, modalDispOpt.isContinuityModal);
		}
	}

	private void OnPushedCancel() {
		if(modalDispOpt.action.ContainsKey(BTN_TYPE.CANCEL)) {
			modalDispOpt.action[BTN_TYPE.CANCEL].Done();
		} else {
			AppMgrs.scene.HideModal(modalDispOpt.IsSystemModal, null, modalDispOpt.isContinuityModal);

		}
	}
}
