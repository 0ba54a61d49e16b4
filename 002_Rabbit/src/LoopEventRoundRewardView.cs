/*
 * Shows one round reward by passing its item data to an item view.
 */
using UnityEngine;

public class LoopEventRoundRewardView : BaseDataView
{
	[SerializeField]
	private ItemInfoDataView itemView;
	
	public void Init (ItemApiData itemData)
	{
		this.itemView.SetItemLabel(itemData);
	}
}
