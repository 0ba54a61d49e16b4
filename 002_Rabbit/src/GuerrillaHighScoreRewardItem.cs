/*
 * Shows one reward entry by passing its drop type, item id and quantity to the item component.
 */
using UnityEngine;

public class GuerrillaHighScoreRewardItem : BaseDataView
{
	public ItemDataComponent rewardItem;

	public void Init(ItemApiData itemApiData)
	{
		rewardItem.SetItemData(itemApiData.dropType, itemApiData.itemId, itemApiData.itemQuantity);
	}
}
