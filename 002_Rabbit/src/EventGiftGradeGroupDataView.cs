/*
 * Rebuilds a group of grade rewards. It clears the grid, loads one item view per ItemApiData,
 * sizes the background to the item count, and repositions the grid one frame later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
public class EventGiftGradeGroupDataView : BaseDataView
{
	public UIGrid parent;
	public UISprite spBackground;
	
	public void CreateData( List<ItemApiData> dataList )
	{
		UtilComponent.DestroyChildren(parent.gameObject);
		
		foreach( ItemApiData item in dataList )
		{
			ItemInfoDataView view = PrefabBehaviour.Load<ItemInfoDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_GIFT_RANKING_DATA_VIEW, parent.transform, "data");
			view.SetItemLabel( item, 0 );
			view.ViewWillApper(null);
		}
		
		const int BASE_HEIGHT = 85;
		const int ITEM_HEIGHT = 50;
		// The first row takes 85 and each further row adds 50. For example, 3 items give 185,
		// while an empty list gives 35.
		spBackground.height = BASE_HEIGHT + (dataList.Count -1)* ITEM_HEIGHT;
		
		// Reposition waits one frame so the grid is laid out after the children have been cleared
		// and added.
		this.CallbackWaitForFrame(this.RepositionParent);
	}
	private void RepositionParent()
	{
		parent.Reposition();
	}
}
