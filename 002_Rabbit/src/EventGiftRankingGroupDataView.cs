/*
 * Rebuilds a group of ranking rewards. It clears the grid, loads one item view per ranking entry
 * from that entry's type, ID and quantity, sizes the background to the entry count, and
 * repositions the grid one frame later.
 */
using System.Collections.Generic;
using UnityEngine;
public class EventGiftRankingGroupDataView : BaseDataView
{
	public UIGrid parent;
	public UISprite spBackground;

	public void CreateData( List<MstEventRankingData> dataList )
	{
		UtilComponent.DestroyChildren(parent.gameObject);
		
		foreach( MstEventRankingData item in dataList )
		{
			ItemInfoDataView view = PrefabBehaviour.Load<ItemInfoDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_GIFT_RANKING_DATA_VIEW, parent.transform, "data");
			view.SetItemLabel( (APP_DEFINE.DROP_TYPE)item.itemType, item.itemId, item.itemQuantity, 0 );
			view.ViewWillApper(null);
		}
		
		const int BASE_HEIGHT = 85;
		const int ITEM_HEIGHT = 50;
		// The first row takes 85 and each further row adds 50. For example, 4 entries give 235,
		// while an empty list gives 35.
		spBackground.height = BASE_HEIGHT + (dataList.Count -1)* ITEM_HEIGHT;
		
		// Reposition is deferred one frame so the layout sees the children that were just changed.
		this.CallbackWaitForFrame(this.RepositionParent);
	}

	public void RepositionParent()
	{
		parent.Reposition();
	}
}
