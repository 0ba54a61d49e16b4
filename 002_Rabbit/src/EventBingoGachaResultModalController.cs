/*
 * Shows the items won from a bingo gacha. The display option carries the won item list and the
 * highest rarity drawn. The controller picks the title text whose rareTitleList key equals that
 * rarity, then clones one ItemInfoDataView template per item into the grid and repositions it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventBingoGachaResultModalDisplayOption : ModalDisplayOption {
	public List<MstEventBingoGachaItemData> getItemList { get; private set; }
	public int maxRare { get; private set; }

	public EventBingoGachaResultModalDisplayOption(List<MstEventBingoGachaItemData> getItemList, int maxRare) : base(string.Empty) {
		this.getItemList = getItemList;
		this.maxRare = maxRare;
	}
}

public class EventBingoGachaResultModalController : ModalController {
	public UIGrid itemRoot;
	public ItemInfoDataView prefabItenInfo;
	public UILabel lblGachaTitle;
	public APP_DEFINE.KeyValueStringTable[] rareTitleList;
	public string titleFormat = "おめでとう！{0}が出ました！";

	protected override void ViewActionWillApper() {
		EventBingoGachaResultModalDisplayOption modalOpt = modalDispOpt as EventBingoGachaResultModalDisplayOption;

		InitGachaResultItem(modalOpt.getItemList, modalOpt.maxRare);

		base.ViewActionWillApper();
	}

	private void InitGachaResultItem(List<MstEventBingoGachaItemData> getItemList, int maxRare) {
		if(lblGachaTitle != null) {
			foreach(var data in rareTitleList) {
				// Every matching key rewrites the label, so with duplicate keys the last match
				// wins; with no match the title keeps its prefab text.
				if(data.Key == maxRare) {
					string resulttext = string.Format(titleFormat, data.Value);
					UtilComponent.SetLabel(lblGachaTitle, resulttext);
				}
			}
		}

		int cnt = 1;

		foreach(var getItemData in getItemList) {
			MakeItem(getItemData, itemRoot.transform, cnt);
			cnt++;
		}
		itemRoot.Reposition();
	}

	private ItemInfoDataView MakeItem(MstEventBingoGachaItemData getItemData, Transform parent, int itemNumber) {
		ItemInfoDataView item = UnityEngine.Object.Instantiate(prefabItenInfo);
		UtilComponent.ReParentTransform(item.transform, parent);
		// Clones are named with the template name plus a four-digit count starting at 1; for
		// example, the third item ends in 0003.
		item.name = prefabItenInfo.name + string.Format("{0:D4}", itemNumber);

		item.SetItemLabel(getItemData);
		UtilComponent.SetActive(item, true);

		return item;
	}

}
