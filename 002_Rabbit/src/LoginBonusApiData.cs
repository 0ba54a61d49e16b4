/*
 * Parses a login bonus response into properties. The presence of a yyyymm key decides between the
 * monthly bonus and the cycle (anniversary) bonus, and career bonus rewards are read after either
 * path. Each parsed section is also copied into a private AppData map, so GetAppData returns just
 * the keys that were recognized. Career rewards end up as a queue of (day, item) pairs built from
 * ItemApiData.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;

public class LoginBonusApiData
{
	/// <summary>
	/// Starts from TreeData.Map and collects only the keys copied over by the constructor and the
	/// parse methods.
	/// </summary>
	private AppData appData = TreeData.Map;
	
    /// <summary>
    /// LoginBonusApiDataのコンストラクタ
    /// </summary>
    /// <param name="data">appDataをセット</param>
    public LoginBonusApiData(AppData data)
    {
        // yyyymmが含まれていればログインボーナスのデータが来たことになる
        if (data.ContainsKey("yyyymm"))
        {
            this.IsCycleLoginBonus = false;
            this.Yyyymm = (string)data["yyyymm"];
			appData["yyyymm"] = data["yyyymm"];
            // If is_received or login_bonus_count is missing, the property keeps its default of
            // false or 0.
            if (data.ContainsKey("is_received"))
            {
                this.IsReceived = (int)data["is_received"] == 1;
				appData["is_received"] = data["is_received"];
            }
            if (data.ContainsKey("login_bonus_count"))
            {
                this.LoginBonusCount = (int)data["login_bonus_count"];
				appData["login_bonus_count"] = data["login_bonus_count"];
            }
        }
        // yyyymmが含まれていなければ周年ログインボーナスのデータが来たことになる
        else
        {
            this.IsCycleLoginBonus = true;
			// Cycle parsing sets IsReceived itself, based on whether cycle data is present.
			ParseCycleLoginBonusData(data);
        }

		//いわゆるキャリアボーナス
		//WindowOmikuji内で、表彰台の上のキャラの台詞に反映されるので
		//ここをスルーさせるとゲームオーバー
		//あとhomeでも使うから絶対に落とさないように
		ParseCareerBonusData(data);
    }

    /// <summary>
    /// 受け取り済か
    /// </summary>
    /// <value>IsReceived</value>
    public bool IsReceived { private set; get; }

    /// <summary>
    /// 周年ログインボーナスか
    /// </summary>
    /// <value>IsCycleLoginBonus</value>
    public bool IsCycleLoginBonus { private set; get; }

    /// <summary>
    /// ログインボーナスの日付
    /// </summary>
    /// <value>Yyyymm</value>
    public string Yyyymm { private set; get; }

    /// <summary>
    /// ログイン回数
    /// </summary>
    /// <value>LoginBonusCount</value>
    public int LoginBonusCount { private set; get; }

    /// <summary>
    /// 周年ログインボーナスID
    /// </summary>
    /// <value>CycleLoginBonusId</value>
    public int CycleLoginBonusId { private set; get; }

    /// <summary>
    /// 周年ログインボーナスのログイン数
    /// </summary>
    /// <value>CycleLoginBonusCount</value>
    public int CycleLoginBonusCount { private set; get; }

    public bool CycleLoginBonusReceived { private set; get; }

    /// <summary>
    /// 周年ログインボーナス　キャラ固有ボーナスID
    /// </summary>
    /// <value>CycleLoginBonusCharaUniqueId</value>
    public int CycleLoginBonusCharaUniqueId { private set; get; }

    public List<CycleLoginBonusApiData> CycleLoginBonusDataList { private set; get; }

    public Queue<Tuple<int, ItemApiData>> CareerBonusDataQueue { private set; get; }

    /// <summary>
    /// 周年ログインボーナスのデータのパース
    /// </summary>
    /// <param name="data">周年ログインボーナスのappData</param>
    private void ParseCycleLoginBonusData(AppData data)
    {
        // No cycle data means there is nothing to receive, so IsReceived is set true and
        // CycleLoginBonusDataList stays null.
        if (!data.ContainsKey("cycle_login_bonus_data"))
        {
            this.IsReceived = true;
        }
        else
        {
            this.IsReceived = false;
            this.CycleLoginBonusDataList = new List<CycleLoginBonusApiData>();
			
			appData["cycle_login_bonus_data"] = data["cycle_login_bonus_data"];
			
            // Each entry overwrites the id, count, received flag and chara unique id, so after the
            // loop they hold the last entry's values. Items from every entry are appended to one
            // list.
            foreach (AppData dic in data["cycle_login_bonus_data"])
            {

                if (dic.ContainsKey("id"))
                {
                    this.CycleLoginBonusId = (int)dic["id"];
                }
                if (dic.ContainsKey("count"))
                {
                    this.CycleLoginBonusCount = (int)dic["count"];
                }
                if (dic.ContainsKey("received"))
                {
                    this.CycleLoginBonusReceived = (int)dic["received"] == 1;
                }
                if (dic.ContainsKey("cycle_login_bonus_chara_unique_id"))
                {
                    this.CycleLoginBonusCharaUniqueId = (int)dic["cycle_login_bonus_chara_unique_id"];
                }

                foreach (AppData itemDic in dic["items"])
                {
                    var cycleLoginBonusApiData = new CycleLoginBonusApiData(itemDic);
                    this.CycleLoginBonusDataList.Add(cycleLoginBonusApiData);
                }
            }
        }

    }

    /// <summary>
    /// キャリアボーナスの報酬を取得
    /// </summary>
    /// <param name="data">LoginBonusDataのappData</param>
    private void ParseCareerBonusData(AppData data) {
		// Without career data the queue stays null, so readers must allow for that.
		if (!data.ContainsKey("career_bonus_data")) {
			return;
		}

		appData["career_bonus_data"] = data["career_bonus_data"];

		this.CareerBonusDataQueue = new Queue<Tuple<int, ItemApiData>>();

		foreach(AppData dic in data["career_bonus_data"]) {
			// Entries that lack item_data are skipped before day is read.
			if (!dic.ContainsKey("item_data")) {
				continue;
			}

			int day = (int)dic["day"];

			// Scans the entry's pairs for the item_data key and passes over other keys such as
			// day.
			foreach(KeyValuePair<object, object> d in dic) {
				if (d.Key.ToString() != "item_data") {
					continue;
				}

				var itemData = d.Value as AppData;

				// item_data may be a list or a keyed map, and every item is enqueued with its
				// entry's day. For example, a day-3 entry with two items adds (3, a) and then (3,
				// b).
				if(itemData.IsArray) {
					foreach(AppData item in itemData) {
						var data_ = new ItemApiData(item);
						this.CareerBonusDataQueue.Enqueue(new Tuple<int, ItemApiData>(day, data_));
					}	
				}
				else if(itemData.IsMap) {
					foreach(KeyValuePair<object, object> item in itemData)	{
						var data_ = new ItemApiData(item.Value as AppData);
						this.CareerBonusDataQueue.Enqueue(new Tuple<int, ItemApiData>(day, data_));
					}
				}
			}
		}
    }

	/// <summary>
	/// appDataを返却
	/// </summary>
	/// <returns>The app data.</returns>
	public AppData GetAppData()
	{
		// Returns the collected subset, not the full input data.
		return this.appData;
	}
}
