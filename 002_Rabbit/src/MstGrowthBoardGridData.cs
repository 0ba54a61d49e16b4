/*
 * Copies one growth board grid row into read-only properties at construction. Two columns need
 * extra handling. The need_item JSON becomes a map from item id to total required count. An empty
 * display_start_date is replaced by a time one day after construction.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// モジュールマスタ
/// </summary>
public class MstGrowthBoardGridData
{
    public MstGrowthBoardGridData(AppData appData)
    {
        this.grid_unique_id = (int)appData["grid_unique_id"];
        this.board_id = (int)appData["board_id"];
        this.grid_id = (int)appData["grid_id"];
        this.grid_type = (int)appData["grid_type"];
        this.grid_index = (int)appData["grid_index"];
        this.prev_grid_id = (int)appData["prev_grid_id"];
        this.grid_unlock_id = (int)appData["grid_unlock_id"];
        this.icon_type = (int)appData["icon_type"];
        this.lesson_id = (int)appData["lesson_id"];
        this.rich_flg = (int)appData["rich_flg"];
        this.need_sp = (int)appData["need_sp"];

        var strJson = (string)appData["need_item"];
        // need_item is always created, so it is empty rather than null when the column is empty.
        this.need_item = new Dictionary<int, int>();
        if (!string.IsNullOrEmpty(strJson))
        {
            var deserialize = MiniJsonData.Deserialize(strJson);
            // Each element is read as an item row, and counts for a repeated item_id are added
            // together rather than overwritten. Example: item 5 listed with counts 2 and 3 gives
            // {5: 5}.
            foreach (var item in deserialize)
            {
                var itemData = item as AppData;
                var keyItemId = (int)itemData["item_id"];
                if (!this.need_item.ContainsKey(keyItemId))
                {
                    this.need_item.Add(keyItemId, 0);
                }
                this.need_item[keyItemId] += (int)itemData["item_count"];
            }
        }

        this.need_paid_coin = (int)appData["need_paid_coin"];
        this.use_item_type = (int)appData["use_item_type"];
        this.stamp_file_name = (string)appData["stamp_file_name"];
        this.grid_reward_id = (int)appData["grid_reward_id"];


        // The column is first tested as a string, then cast to DateTime only when it is not empty.
        // With no date, display_start_date becomes local now plus one day, which places it after
        // the moment the data was loaded.
        if (string.IsNullOrEmpty((string)appData["display_start_date"]))
        {
            this.display_start_date = DateTime.Now.AddDays(1);
        }
        else
        {
            this.display_start_date = (DateTime)appData["display_start_date"];
        }
    }


    public int grid_unique_id { get; private set; }
    public int board_id { get; private set; }
    public int grid_id { get; private set; }
    public int grid_type { get; private set; }
    public int grid_index { get; private set; }
    public int prev_grid_id { get; private set; }
    public int grid_unlock_id { get; private set; }
    public int icon_type { get; private set; }
    public int lesson_id { get; private set; }
    public int rich_flg { get; private set; }
    public int need_sp { get; private set; }

    public Dictionary<int, int> need_item { get; private set; }
    public int need_paid_coin { get; private set; }
    public int use_item_type { get; private set; }
    public string stamp_file_name { get; private set; }
    public int grid_reward_id { get; private set; }
    public DateTime display_start_date { get; private set; }
}
