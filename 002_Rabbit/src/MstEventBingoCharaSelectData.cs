/*
 * Holds master data for one bingo character-selection entry. The constructor reads the IDs, then
 * parses the JSON strings in chara_data and reward into dictionaries keyed by select ID.
 */
using System.Collections.Generic;

/// <summary>
/// イベントビンゴキャラ選択データ, MSTデータ
/// </summary>
public class MstEventBingoCharaSelectData
{
	/// <summary>
	/// AppDataプロパティ
	/// </summary>
	public AppData appData { get; protected set; }
	/// <summary>
	/// イベントビンゴのキャラ選択ID, chara_select_id
	/// </summary>
	public int charaSelectId { get; private set; }
	/// <summary>
	/// イベントID
	/// </summary>
	public int eventId { get; private set; }
	/// <summary>
	/// キャラ選択に提示するキャラデータのディクショナリ, key=選択ID, value=キャラデータ
	/// </summary>
	public IDictionary<int, BingoSelectCharaData> charaDataDic { get; private set; }
	/// <summary>
	/// 提示するキャラ毎への特典内容
	/// </summary>
	public IDictionary<int, List<ItemApiData>> rewardDic{ get; private set; }

	/// <summary>
	/// [コンストラクタ]イベントビンゴキャラ選択データ
	/// </summary>
	/// <param name="appData">AppDataプロパティ</param>
	public MstEventBingoCharaSelectData (AppData appData)
	{
		this.appData = appData;

		charaSelectId = ( int ) appData[ "chara_select_id" ];
		eventId = ( int ) appData[ "event_id" ];

		charaDataDic = new Dictionary<int, BingoSelectCharaData> ();
		rewardDic = new Dictionary<int, List<ItemApiData>>();
		{
			// chara_data is a JSON array string. Each element becomes a BingoSelectCharaData keyed
			// by its select_id, and a repeated select_id makes Dictionary.Add throw.
			AppData appDataChara = MiniJsonData.Deserialize ((string) appData[ "chara_data" ]);
			foreach (AppData data in appDataChara) {
				BingoSelectCharaData charaData = new BingoSelectCharaData (data);
				charaDataDic.Add (charaData.selectId, charaData);
			}
		}
		{
			AppData appDataReward = MiniJsonData.Deserialize ((string) appData[ "reward" ]);
			foreach (AppData data in appDataReward) {
				int intKey = ( int ) data[ "select_id" ];
				// Reward entries that share a select_id are merged into one list in order, so
				// repeats are allowed here, unlike in charaDataDic.
				if (!rewardDic.ContainsKey (intKey)) {
					rewardDic.Add (intKey, new List<ItemApiData>());
				}
				// Each entry's nested reward array holds the items for that select_id.
				AppData appDataRewardItem = data[ "reward" ];
				foreach (AppData item in appDataRewardItem) {
					rewardDic[intKey].Add(new ItemApiData (item));
				}
			}
		}
	}
}
