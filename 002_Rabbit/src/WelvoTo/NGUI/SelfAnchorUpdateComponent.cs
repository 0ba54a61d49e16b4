/*
 * Forces NGUI anchor recalculation on one widget and on a list of widgets, skipping nulls in the
 * full update; UpdateIndexAnchor ignores any index at or beyond the list size.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelvoTo.NGUI
{
	public class SelfAnchorUpdateComponent : ContentsBehaviour 
	{
		[SerializeField]
		private UIWidget uiWidegt;
		[SerializeField]
		private List<UIWidget>	uiWidegtList;
		
		public void UpdateAllAnchor()
		{
			if(uiWidegt != null)
			{
				uiWidegt.ForceUpdateAnchors();
			}
			foreach(var item in uiWidegtList)
			{
				if(item != null)
				{
					item.ForceUpdateAnchors();
				}
			}
		}

		public void UpdateIndexAnchor(int index)
		{
			if(uiWidegtList.Count <= index)return;
			uiWidegtList[index].ForceUpdateAnchors();
		}

	}
}
