/*
 * Turns one character-style master record into a read-only object. The constructor copies scalar
 * columns into properties once, parses the UR evolution material JSON into an item list, and
 * splits the filter id string into integers. The arousal data properties keep the raw record in
 * appData and parse their JSON column again on every read, so the record must stay attached for
 * the object's lifetime.
 */
using System.Collections.Generic;

/// <summary>
/// 章ごとに解放キャラごとのアバター
/// </summary>
public class MstCharaStyleData
{
	/// <summary>
	/// Kept as the raw int; scenarioType converts it to the enum on each read instead of storing
	/// the enum.
	/// </summary>
	private int _scenarioType;

	/// <summary>
	/// ローカル/キャッシュから変換してDataを作る
	/// </summary>
	/// <param name="appData"></param>
	public MstCharaStyleData(AppData appData)
	{
		// Assigned first because every arousalData and arousalUrData getter reads from this stored
		// record long after construction.
		this.appData = appData;

		charaStyleId				= (int)appData["chara_style_id"];
		_scenarioType				= (int)appData["scenario_type"];
		avatarItemId				= (int)appData["avatar_item_id"];
		AnimationType				= (int)appData["animation_type"];
		maxArousalCount				= (int)appData["max_arousal_count"];
		arousalStatusUpValue		= (int)appData["arousal_status_up_value"];
		arousalPrice				= (int)appData["arousal_price"];
		// When the column is null or empty, urEvolutionMaterial is left null rather than an empty
		// list, so callers must null-check it, unlike charaFilterIds.
		SetUrEvolutionMaterialData((string)appData["ur_evolution_material"]);
		maxUrArousalCount			= (int)appData["max_ur_arousal_count"];
		arousalUrStatusUpValue		= (int)appData["arousal_ur_status_up_value"];
		arousalUrPrice				= (int)appData["arousal_ur_price"];
		// A value such as "3,7" becomes [3, 7]; an empty column gives an empty list, never null.
		charaFilterIds				= CreateIdList((string)appData["chara_filter_ids"]);
	}

	public AppData appData { get; protected set; }

	/// <summary>
	/// キャラスタイルid
	/// </summary>
	public int charaStyleId { get; private set; }

	/// <summary>
	/// 解放に必要な章(scenario名で判定)
	/// </summary>
	public APP_DEFINE.CARD.SCENARIO_TYPE scenarioType { get { return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.SCENARIO_TYPE>(_scenarioType); } }

	/// <summary>
	/// 解放されていいるアバターアイテムID
	/// </summary>
	public int avatarItemId { get; private set; }

	/// <summary>
	/// 解放されているキャラクターフィルターID
	/// </summary>
	public List<int> charaFilterIds { get; private set; }

	/// <summary>
	/// キャラ毎に設定されたアニメーション
	/// </summary>
	public int AnimationType { get; private set; }

	/// <summary>
	/// 最大覚醒数
	/// </summary>
	public int maxArousalCount { get; private set; }

	/// <summary>
	/// 1回の覚醒で増える値
	/// </summary>
	public int arousalStatusUpValue { get; private set; }

	/// <summary>
	/// 1回の覚醒で必要なコイン
	/// </summary>
	public int arousalPrice { get; private set; }

	/// <summary>
	/// 覚醒用データ1
	/// </summary>
	public AppData arousalData1
	{
		// The string is parsed again on every access, so a caller reading several fields should
		// hold the returned AppData instead of reading this property repeatedly.
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_1"]); }
	}

	/// <summary>
	/// 覚醒用データ2
	/// </summary>
	public AppData arousalData2
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_2"]); }
	}

	/// <summary>
	/// 覚醒用データ3
	/// </summary>
	public AppData arousalData3
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_3"]); }
	}

	/// <summary>
	/// 覚醒用データ4
	/// </summary>
	public AppData arousalData4
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_4"]); }
	}

	/// <summary>
	/// 覚醒用データ5
	/// </summary>
	public AppData arousalData5
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_5"]); }
	}

	/// <summary>
	/// 覚醒用データ6
	/// </summary>
	public AppData arousalData6
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_6"]); }
	}

	/// <summary>
	/// 覚醒用データ7
	/// </summary>
	public AppData arousalData7
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_7"]); }
	}

	/// <summary>
	/// 覚醒用データ8
	/// </summary>
	public AppData arousalData8
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_8"]); }
	}

	/// <summary>
	/// 覚醒用データ9
	/// </summary>
	public AppData arousalData9
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_data_9"]); }
	}

	/// <summary>
	/// UR進化用素材
	/// itemType、itemId、numが含まれたItemApiData
	/// </summary>
	public List<ItemApiData> urEvolutionMaterial { get; private set; }

	/// <summary>
	/// UR覚醒の最大数
	/// </summary>
	public int maxUrArousalCount { get; private set; }

	/// <summary>
	/// UR覚醒1回で増える数
	/// </summary>
	public int arousalUrStatusUpValue { get; private set; }

	/// <summary>
	/// UR覚醒に必要なコイン数
	/// </summary>
	public int arousalUrPrice { get; private set; }

	/// <summary>
	/// UR覚醒用データ1
	/// </summary>
	public AppData arousalUrData1
	{
		// UR arousal has ten numbered slots, while normal arousal has nine.
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_1"]); }
	}

	/// <summary>
	/// UR覚醒用データ2
	/// </summary>
	public AppData arousalUrData2
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_2"]); }
	}

	/// <summary>
	/// UR覚醒用データ3
	/// </summary>
	public AppData arousalUrData3
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_3"]); }
	}

	/// <summary>
	/// UR覚醒用データ4
	/// </summary>
	public AppData arousalUrData4
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_4"]); }
	}

	/// <summary>
	/// UR覚醒用データ5
	/// </summary>
	public AppData arousalUrData5
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_5"]); }
	}

	/// <summary>
	/// UR覚醒用データ6
	/// </summary>
	public AppData arousalUrData6
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_6"]); }
	}

	/// <summary>
	/// UR覚醒用データ7
	/// </summary>
	public AppData arousalUrData7
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_7"]); }
	}

	/// <summary>
	/// UR覚醒用データ8
	/// </summary>
	public AppData arousalUrData8
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_8"]); }
	}

	/// <summary>
	/// UR覚醒用データ9
	/// </summary>
	public AppData arousalUrData9
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_9"]); }
	}

	/// <summary>
	/// UR覚醒用データ10
	/// </summary>
	public AppData arousalUrData10
	{
		get { return MiniJsonData.Deserialize((string)appData["arousal_ur_data_10"]); }
	}

	/// <summary>
	/// UR進化用素材を設定する
	/// </summary>
	/// <param name="urEvloutionMaterial"></param>
	private void SetUrEvolutionMaterialData(string urEvloutionMaterial)
	{
		// Returning here, before the list is created, is what leaves urEvolutionMaterial null for
		// an empty column.
		if (string.IsNullOrEmpty(urEvloutionMaterial)) return;

		// 初期化
		this.urEvolutionMaterial = new List<ItemApiData>();

		// jsonを展開する
		AppData appData = MiniJsonData.Deserialize(urEvloutionMaterial);

		// The parsed JSON may be an array of item objects or a map whose values are item objects;
		// any other shape leaves the list empty but non-null.
		ItemApiData itemApiData;
		// list
		if (appData.IsArray)
		{
			// Each array element becomes one ItemApiData, in array order.
			foreach(AppData setData in appData)
			{
				//  itemType、itemId、numが含まれたItemApiDataを作成して追加する
				itemApiData = new ItemApiData(setData);
				this.urEvolutionMaterial.Add(itemApiData);
			}
		}
		else if (appData.IsMap)
		{
			// For a map, only the values are used; the keys are ignored.
			foreach (KeyValuePair<object, object> kv in appData)
			{
				itemApiData = new ItemApiData(kv.Value as AppData);
				this.urEvolutionMaterial.Add(itemApiData);
			}
		}
	}

	/// <summary>
	/// Splits on commas only and parses each piece with int.Parse, so surrounding spaces such as
	/// "1, 2" are accepted, but an empty piece ("1,,2") or a non-numeric one throws and aborts the
	/// constructor.
	/// </summary>
	private List<int> CreateIdList(string strIds)
	{
		var ids = new List<int>();

		if (!string.IsNullOrEmpty(strIds))
		{
			var strList = strIds.Split(',');

			for (int i = 0; i < strList.Length; i++)
			{
				ids.Add(int.Parse(strList[i]));
			}
		}

		return ids;
	}
}
