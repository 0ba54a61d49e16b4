/*
 * Shows the rewards tied to a chosen character in a character-select event and reports the choice.
 * ViewActionPrep reads the selected id from option["select_item_index"] and looks up the event's
 * select master by eventId. It copies the template once per reward into the table and keeps the
 * callback. OnDone passes the id to that callback and hides the modal.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventBingoRewordCheckModalDisplayOption : ModalDisplayOption {

	public int eventId;

	public System.Action<int> doCallBack;

	public EventBingoRewordCheckModalDisplayOption(int eventId, System.Action<int> doCallBack) : base(string.Empty) {
		this.eventId = eventId;
		this.doCallBack = doCallBack;
	}
}

public class EventBingoRewordCheckModalController : ModalController {
	public UITable tableRewordParent;
	public GameObject itemInfoDataViewCopy;
	public System.Action<int> doCallBack;
	private int selectCharaId;
	private EventBingoRewordCheckModalDisplayOption rewordDispOpt {
		get {
			return modalDispOpt as EventBingoRewordCheckModalDisplayOption;
		}
	}

	protected override void ViewActionPrep() {
		MstCatalogItemData catalogData = (MstCatalogItemData)modalDispOpt.option["catalog_data"];
		// The selected index is used as the key into rewardDic, so it must match a key there.
		selectCharaId = (int)modalDispOpt.option["select_item_index"];
		MstEventCharaSelectData mstEventCharaSelectData = Cache.mst.eventCharaSelect[rewordDispOpt.eventId];
		doCallBack = rewordDispOpt.doCallBack;

		Transform parent = tableRewordParent.transform;
		List<ItemApiData> rewards = mstEventCharaSelectData.rewardDic[selectCharaId];
		for(int i = 0; i < rewards.Count; ++i) {
			ItemApiData itemData = rewards[i];
			GameObject copy = UtilComponent.CopyGameObject(itemInfoDataViewCopy, parent, true, itemData.itemName);
			ItemInfoDataView itemInfoDataView = copy.GetComponent<ItemInfoDataView>();
			itemInfoDataView.SetItemLabel(itemData);
		}
		tableRewordParent.Reposition();
		ViewPreped();
	}

	public void OnDone() {
		if(isProcess) {
			return;
		}
		// The process count blocks a second tap while the callback runs and is lowered again after
		// hiding.
		ProcessIncrement();
		if(doCallBack != null) {
			doCallBack(selectCharaId);
		}
		HideModal();
		ProcessDecrement();
	}
}
