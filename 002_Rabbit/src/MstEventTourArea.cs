/// <summary>
/// TOURイベントマップ.
/// </summary>
using System;
using System.Collections.Generic;

/// <summary>
/// マスタデータのTOURイベントテーブル
/// event_tour_areaのカラム名と合わせるため、名前はCamel表記
/// </summary>
public class MstEventTourArea
{
    // キー
    public AppData appData { get; protected set; }

    public int tourAreaId { get; private set; }
    public int eventId { get; private set; }
    public string areaName { get; private set; }
    public int storyId { get; private set; }
    public DateTime openDate { get; private set; }
    public string description { get; private set; }
    public int areaNo { get; private set; }
    public List<ItemApiData> reward { get; private set; }

    /// <summary>
    /// Copies the area's scalar columns once, then builds reward from the reward column, which
    /// holds JSON text.
    /// </summary>
    public MstEventTourArea(AppData appData)
    {
        this.appData = appData;
        this.tourAreaId = (int)appData["tour_area_id"];
        this.eventId = (int)appData["event_id"];
        this.areaName = (string)appData["area_name"];
        this.storyId = (int)appData["story_id"];
        // open_date is cast directly to DateTime, so the row must already hold a date value in
        // that column.
        this.openDate = (DateTime)appData["open_date"];
        this.description = (string)appData["description"];
        this.areaNo = (int)appData["area_no"];

        // The reward JSON may be an array of item objects or a map whose values are item objects.
        // Either shape becomes one ItemApiData per element, in enumeration order. Example: an
        // array of two objects yields two items. A null or empty string, or any other JSON shape,
        // leaves the list empty.
        var buf = (string)appData["reward"];  // JSON形式
        this.reward = new List<ItemApiData>();
        if (!string.IsNullOrEmpty(buf))
        {
            var rewardAppData = MiniJsonData.Deserialize(buf);
            if (rewardAppData.IsArray)
            {
                foreach (AppData data in rewardAppData)
                {
                    var item = new ItemApiData(data);
                    this.reward.Add(item);
                }
            }
            else if (rewardAppData.IsMap)
            {
                foreach (KeyValuePair<object, object> pair in rewardAppData)
                {
                    var item = new ItemApiData(pair.Value as AppData);
                    this.reward.Add(item);
                }
            }
            else
            {
                this.reward.Clear();
            }
        }
    }
}
