/*
 * Builds a bingo event's settings from one AppData row: flags from integer columns, an event type
 * enum, and two reward tables parsed from JSON strings. Both reward tables map a select_id to its
 * item list. Each stays null when its JSON string is null or empty, so readers must check it
 * before use.
 */
using System.Collections.Generic;

/// <summary>
/// ビンゴイベントマスター
/// </summary>
public class MstEventBingoData
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData">AppData.</param>
	public MstEventBingoData(AppData appData)
	{
		this.appData = appData;
		this.eventId = (int)appData["event_id"];
		// Any non-zero value counts as true, not only 1, and the other flag columns here follow
		// the same rule.
		this.isDuplicate = ((int)appData["duplicate_flg"] != 0);
		this.eventType = UtilComponent.ConvertEnumVaule<APP_DEFINE.EVENT.BINGO_EVENT_TYPE>((int)appData["type"]);
		this.isCharaSelect = ((int)appData["chara_select_flg"] != 0);
		this.storyAssetBundleFlg = ((int)appData["story_assetbundle_flg"] != 0);

		string mapCompleteData = (string)appData["map_complete_reward"];
		string allCompleteData = (string)appData["all_complete_reward"];

		// The JSON is read as an array of objects, each holding a select_id and a reward array of
		// item records.
		if (!string.IsNullOrEmpty(mapCompleteData))
		{
			AppData deserialData = MiniJsonData.Deserialize(mapCompleteData);
			this.mapCompleteRewardDic = new Dictionary<int, List<ItemApiData>>();
			foreach (AppData r in deserialData)
			{
				int selectId = (int)r["select_id"];
				// An entry with a repeated select_id appends to the existing list. For example,
				// two entries for select 2 with 1 and 2 rewards give one list of 3 items.
				if (!this.mapCompleteRewardDic.ContainsKey(selectId))
				{
					this.mapCompleteRewardDic.Add(selectId, new List<ItemApiData>());
				}

				foreach (AppData rewardData in r["reward"])
				{
					this.mapCompleteRewardDic[selectId].Add(new ItemApiData(rewardData));
				}
			}
		}

		// Same layout and merging as the map rewards, filling the all-complete table instead.
		if (!string.IsNullOrEmpty(allCompleteData))
		{
			AppData deserialData = MiniJsonData.Deserialize(allCompleteData);
			this.allCompleteRewardDic = new Dictionary<int, List<ItemApiData>>();
			foreach (AppData r in deserialData)
			{
				int selectId = (int)r["select_id"];
				if (!this.allCompleteRewardDic.ContainsKey(selectId))
				{
					this.allCompleteRewardDic.Add(selectId, new List<ItemApiData>());
				}

				foreach (AppData rewardData in r["reward"])
				{
					this.allCompleteRewardDic[selectId].Add(new ItemApiData(rewardData));
				}
			}
		}
	}

	/// <summary> 送られてきたデータ </summary>
	public AppData appData { get; private set; }
	/// <summary> イベントID </summary>
	public int eventId { get; private set; }
	/// <summary> 遊び直し有無 </summary>
	public bool isDuplicate { get; private set; }
	/// <summary> イベント種別 </summary>
	public APP_DEFINE.EVENT.BINGO_EVENT_TYPE eventType { get; private set; }
	/// <summary> キャラ選択可否 </summary>
	public bool isCharaSelect { get; private set; }
	/// <summary> カット事前ダウンロードフラグ </summary>
	public bool storyAssetBundleFlg { get; private set; }
	/// <summary> マップ報酬リスト </summary>
	public IDictionary<int, List<ItemApiData>> mapCompleteRewardDic { get; private set; }
	/// <summary> 全クリ報酬リスト </summary>
	public IDictionary<int, List<ItemApiData>> allCompleteRewardDic { get; private set; }
}
