/*
 * Parses one character-select row. The chara_data JSON becomes EventSelectCharaData entries keyed
 * by selectId, and the reward JSON becomes item lists keyed by select_id. Both dictionaries are
 * created before parsing, so they exist even when a list is empty.
 */
using System.Collections.Generic;

/// <summary>
/// イベントマスター
/// </summary>
public class MstEventCharaSelectData
{
	public AppData appData { get; protected set; }

	public MstEventCharaSelectData(AppData appData)
	{
		this.appData = appData;

		this.charaSelectId = (int)this.appData["chara_select_id"];
		this.eventId = (int)this.appData["event_id"];

		this.charaDataDic = new Dictionary<int, EventSelectCharaData>();

		this.rewardDic = new Dictionary<int, List<ItemApiData>>();

		AppData charaListData = MiniJsonData.Deserialize((string)this.appData["chara_data"]);

		// キャラデータ作成
		foreach (AppData r in charaListData)
		{
			EventSelectCharaData temp = new EventSelectCharaData(r);
			// Dictionary.Add throws ArgumentException when two characters share a selectId, unlike
			// the reward table below, which merges duplicates.
			this.charaDataDic.Add(temp.selectId, temp);
		}

		AppData rewardListData = MiniJsonData.Deserialize((string)this.appData["reward"]);

		// 報酬データ作成
		foreach (AppData outerData in rewardListData)
		{
			int selectId = (int)outerData["select_id"];
			// A repeated select_id appends to the same list instead of replacing it.
			if (!this.rewardDic.ContainsKey(selectId))
			{
				this.rewardDic.Add(selectId, new List<ItemApiData>());
			}
			foreach (AppData r in outerData["reward"])
			{
				this.rewardDic[selectId].Add(new ItemApiData(r));
			}
		}
	}

	/// <summary> キャラ選択ID </summary>
	public int charaSelectId { get; private set; }

	/// <summary> 変動ジャンプイベントID </summary>
	public int eventId { get; private set; }
	/// <summary> キャラ選択時の見た目リスト</summary>
	public IDictionary<int, EventSelectCharaData> charaDataDic { get; private set; }
	/// <summary> 報酬リスト</summary>
	public IDictionary<int, List<ItemApiData>> rewardDic { get; private set; }
}
