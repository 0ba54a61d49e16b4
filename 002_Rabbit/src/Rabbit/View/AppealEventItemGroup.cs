/*
 * Builds the appeal event's item row. Each data entry becomes an AppealEventItemView loaded from a
 * prefab under the grid, then gets its item ID, image, starting count and appear call before being
 * kept in _eventItemList. The grid is repositioned once, after every item has been added.
 */
using System.Collections.Generic;
using Rabbit.Data;
using UnityEngine;
using System.Linq;


namespace Rabbit.View
{
    /// <summary>
    /// アピールイベントのアイテムグループ
    /// </summary>
    public class AppealEventItemGroup : EventItemGroup
    {
        #region EventItemGroup
        /// <summary>
        /// イベントアイテム初期化
        /// </summary>
        /// <param name="eventItemDataList">イベントアイテムデータリスト</param>
        public override void InitEventItems(List<IEventItemData> eventItemDataList)
        {
            // Starts a fresh list, so only items created in this call are tracked.
            _eventItemList = new List<EventItem>();

            foreach (var eventItemData in eventItemDataList)
            {
                var item = this.CreateEventItem(eventItemData.ItemID) as AppealEventItemView;
                
                item.SetTexture(eventItemData.ImageUrl);
                item.Init(eventItemData.Count);
                item.ViewWillApper();
                _eventItemList.Add(item);
            }
            
            grid.Reposition();
        }

        /// <summary>
        /// イベントアイテム生成
        /// </summary>
        /// <param name="itemID">イベントアイテムID</param>
        /// <returns></returns>
        protected override EventItem CreateEventItem(int itemID)
        {
            var eventItem = PrefabBehaviour.Load<AppealEventItemView>(PREFAB_PATH.PARTS.EVENT.APPEAL_EVENT_ITEM, grid.transform);
            eventItem.ItemID = itemID;

            return eventItem;
        }
        #endregion
    }
}
