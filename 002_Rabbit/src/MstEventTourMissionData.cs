/// <summary>
/// TOURイベントマップ.
/// </summary>
using System;
using System.Collections.Generic;


/// <summary>
/// Holds one tour mission row. Scalar columns are copied as they are, stage_id becomes a list of
/// ints, and two JSON columns become the reward list and an unlock map keyed by event unlock id.
/// </summary>
public class MstEventTourMissionData
{
    public AppData appData { get; protected set; }

    public int tourMissionId { get; private set; }
    public int eventId { get; private set; }
    public int tourAreaId { get; private set; }
    public string missionName { get; private set; }
    public string missionText { get; private set; }

    /// <summary>
    /// 報酬アイテムリスト
    /// </summary>
    public List<ItemApiData> reward { get; private set; }

    /// <summary>
    /// ミッション達成して解放されるインセンティブ
    /// マスタ上では「mission_content」というアイテムのリスト
    /// リストのキーは、「event_unlock_id」
    /// </summary>
    public IDictionary<int, EventUnlockApiData> missionContent { get; private set; }

	/**************************************************
	 * ミッション達成リザルト関連で使うパラメータ
	 **************************************************/

	/// <summary>
	/// ミッション内に含まれるクエストの総数
	/// </summary>
    public int clearCount { get; private set; }

	/// <summary>
	/// ミッションに紐づくクエストのリスト
	/// </summary>
	public List<int> stageIds { get; private set; }

    public MstEventTourMissionData(AppData appData)
    {
        this.appData = appData;
        this.tourMissionId = (int)appData["tour_mission_id"];
        this.eventId = (int)appData["event_id"];
        this.tourAreaId = (int)appData["tour_area_id"];
        this.missionName = (string)appData["mission_name"];
        this.missionText = (string)appData["mission_text"];
        // clearCount is taken straight from the clear_count column and is not derived from
        // stageIds, so the two counts can differ.
        this.clearCount = (int)appData["clear_count"];

	    // クエストIDの取得
	    if(!string.IsNullOrEmpty((string)appData["stage_id"]))
	    {
		    // stageIds is created only when stage_id is not empty; otherwise it stays null, so
		    // callers must test for null, not for an empty list. Example: "101,102" gives [101,
		    // 102]. An empty piece, such as the one a trailing comma leaves, makes int.Parse
		    // throw.
		    this.stageIds = new List<int>();
		    var questIds = ((string)appData["stage_id"]).Split(',');
		    foreach(var id in questIds)
		    {
			    this.stageIds.Add(int.Parse(id));
		    }
	    }

        // An array of item objects or a map of item objects becomes one ItemApiData per element. A
        // null or empty string, or any other JSON shape, leaves the list empty.
        var rewardJson = (string)appData["reward"];  // JSON形式
        this.reward = new List<ItemApiData>();
        if (!string.IsNullOrEmpty(rewardJson))
        {
            var rewardAppData = MiniJsonData.Deserialize(rewardJson);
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
        // Each unlock entry is keyed by its own eventUnlockId. Dictionary.Add throws
        // ArgumentException when two entries share an id, so the JSON must not repeat one. Any
        // shape other than an array or a map leaves the dictionary empty.
        var missionContentJson = (string)appData["mission_content"];
        this.missionContent = new Dictionary<int, EventUnlockApiData>();
        if (!string.IsNullOrEmpty(missionContentJson))
        {
            var missionData = MiniJsonData.Deserialize(missionContentJson);
            if (missionData.IsArray)
            {
                foreach (AppData data in missionData)
                {
                    var item = new EventUnlockApiData(data);
                    this.missionContent.Add(item.eventUnlockId, item);
                }
            }
            else if (missionData.IsMap)
            {
                foreach (KeyValuePair<object, object> pair in missionData)
                {
                    var item = new EventUnlockApiData(pair.Value as AppData);
                    this.missionContent.Add(item.eventUnlockId, item);
                }
            }
            else
            {
                this.missionContent.Clear();
            }
        }
    }
}
