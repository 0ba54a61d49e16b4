/*
 * A reward item cell that adds a clear stamp to the item label and reports its background height,
 * or 0 without a background, for layout sums.
 */
using UnityEngine;

public class MissionEventGiftDataView : ItemInfoDataView {

	public GameObject clearStamp;

	public UISprite background;

	public void InitEventGift(bool isClear, ItemApiData itemData) {
		SetItemLabel(itemData, 0);
		UtilComponent.SetActive(clearStamp, isClear);
	}

	public float getDataViewHeight() {
		return background == null ? 0.0f : background.localSize.y;
	}
}
