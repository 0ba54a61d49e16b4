/*
 * Turns the action part of the rabbit note top response into an item map and a list of cleared
 * grid ids, and also groups those ids by board through the growth board master in Cache.mst. The
 * constructor fills everything once, and GetClearGridUniqueIdListByBoardId then reads the grouped
 * map for the board on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rabbit.Data.RabbitNote
{
    /// <summary>
    /// ラビットノート画面へのリクエスト_API
    /// </summary>
    public class RabbitNoteTopApiData
    {
        public RabbitNoteTopApiData(AppData result)
        {
            // Every later key is read from inside action, not from the top level of the response.
            result = result["action"];
            if (result.ContainsKey("user_growth_item"))
            {
                var userGrowItems = result["user_growth_item"];
                userGrowthItemDictionary = new Dictionary<int, int>();
                foreach (KeyValuePair<object, object> userGrowthItem in userGrowItems)
                {
                    // Keys arrive as strings and are parsed, so "12" becomes key 12; each value is
                    // cast from AppData to int.
                    var key = int.Parse((string)userGrowthItem.Key);
                    var value = (int)(userGrowthItem.Value as AppData);
                    userGrowthItemDictionary.Add(key, value);
                }
            }
            if (result.ContainsKey("clear_grid_unique_ids"))
            {
                var clearGridUniqueIds = result["clear_grid_unique_ids"];
                // Left null when the key is absent, and GetClearGridUniqueIdListByBoardId then
                // returns an empty list.
                clearGridUniqueIdList = new List<int>();
                foreach (var gridUniqueIdData in clearGridUniqueIds)
                {
                    var data = gridUniqueIdData as AppData;
                    var gridUniqueId = int.Parse((string)data["grid_unique_id"]);
                    clearGridUniqueIdList.Add(gridUniqueId);
                    // Single throws unless exactly one master grid has this id, so every cleared
                    // id must appear exactly once in growthBoardGridData.
                    var boardId = Cache.mst.growthBoardGridData.Single(mst => mst.Value.grid_unique_id.Equals(gridUniqueId)).Value.board_id;
                    if (!clearGridUniqueIdDictionary.ContainsKey(boardId))
                    {
                        clearGridUniqueIdDictionary.Add(boardId, new List<int>());
                    }
                    clearGridUniqueIdDictionary[boardId].Add(gridUniqueId);
                }
            }
        }

        public Dictionary<int, int> userGrowthItemDictionary { get; private set; }

        public List<int> clearGridUniqueIdList { get; private set; }

        private Dictionary<int, List<int>> clearGridUniqueIdDictionary = new Dictionary<int, List<int>>();

        //今開いてるラビットノートの指定のuniqueid配列を出力
        public List<int> GetClearGridUniqueIdListByBoardId(int boardId)
        {
            if (clearGridUniqueIdList == null || clearGridUniqueIdList.Count.Equals(0))
            {
                return clearGridUniqueIdList ?? new List<int>();
            }
            // When the board is found, the stored list itself is returned, not a copy, so changes
            // a caller makes to it show up in later calls.
            if (!clearGridUniqueIdDictionary.ContainsKey(boardId))
            {
                return new List<int>();
            }
            return clearGridUniqueIdDictionary[boardId];
        }
    }
}
