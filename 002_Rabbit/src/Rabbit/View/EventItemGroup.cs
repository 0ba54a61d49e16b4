/*
 * Builds a grid of EventItem cells from item data and later updates only their counts.
 * InitEventItems makes one cell per entry, cloned from copyItemBase or loaded from the prefab
 * path, then lays out the grid. UpdateEventItems matches entries to cells by ItemID.
 * InitEventItems must run first, since it creates the list that the update walks.
 */
using System.Collections.Generic;
using Rabbit.Data;
using UnityEngine;

namespace Rabbit.View
{
	public class EventItemGroup : PrefabBehaviour
	{
		[SerializeField]
		[DisplayName("グリッド")]
		protected UIGrid grid;

		[SerializeField]
		[DisplayName("コピー元アイテム(nullであれば読み込む)")]
		private EventItem copyItemBase;

		public List<EventItem> _eventItemList { get; protected set; }

		/// <summary>
		/// グループ全体にアイテムをセットする
		/// </summary>
		/// <param name="eventItemDataList"></param>
		public virtual void InitEventItems(List<IEventItemData> eventItemDataList)
		{
			// Each call starts a new list. Cells created by an earlier call stay under the grid
			// but are no longer found by UpdateEventItems.
			_eventItemList = new List<EventItem>();

			foreach (var eventItemData in eventItemDataList)
			{
				var eventItem = CreateEventItem(eventItemData.ItemID);
				eventItem.SetTexture(eventItemData.ImageUrl);
				eventItem.SetCount(eventItemData.Count);
				eventItem.ViewWillApper();
				_eventItemList.Add(eventItem);
			}
			// Runs once, after every cell has been parented to the grid.
			grid.Reposition();
		}

		/// <summary>
		/// グループ全体のアイテムの個数だけを更新
		/// </summary>
		/// <param name="eventItemDataList"></param>
		public void UpdateEventItems(List<IEventItemData> eventItemDataList)
		{
			foreach (var currentItemData in eventItemDataList)
			{
				// Find returns null when no cell has this ID, so every entry passed here must
				// match an item given to InitEventItems.
				var eventItemPrefab = Find(currentItemData.ItemID);
				eventItemPrefab.SetCount(currentItemData.Count);
			}
		}

		private EventItem Find(int eventItemID)
		{
			foreach (var eventItem in _eventItemList)
			{
				// When IDs repeat, only the first matching cell is returned and updated.
				if (eventItem.ItemID == eventItemID) return eventItem;
			}
			return null;
		}

		protected virtual EventItem CreateEventItem(int itemID)
		{
			// A serialized copy source wins. Only when it is unset is the shared event item prefab
			// loaded, and either way the new cell is parented to the grid.
			var prefab = copyItemBase != null
				? Instantiate<EventItem>(copyItemBase, grid.transform)
				: PrefabBehaviour.Load<EventItem>(PREFAB_PATH.PARTS.EVENT.EVENT_ITEM, grid.transform);
			prefab.ViewWillApper();
			prefab.ItemID = itemID;

			return prefab;
		}
	}
}
