/*
 * Special login bonus master row. The constructor copies fixed columns into read-only properties
 * and parses the reward column, a JSON string, into ItemApiData entries. Rewards are accepted as
 * either a JSON array or a map.
 */
using System.Collections.Generic;

public class MstSpLoginBonus {
	private List<ItemApiData> _RewardDataList;

	// constructor
	public MstSpLoginBonus(AppData appData) {
		SpLoginBonusId = (int)appData["sp_login_bonus_id"];
		AssetBundleId = (int)appData["asset_bundle_id"];
		Title = (string)appData["title"];
		Text = (string)appData["text"];
		OpenDate = (System.DateTime)appData["open_date"];
		CloseDate = (System.DateTime)appData["close_date"];
		// Only a voice_flg of exactly 1 gives true.
		VoiceFlg = ((int)appData["voice_flg"] == 1);
		BgmName = (string)appData["bgm_name"];
		// The list is created only when the reward column exists and is non-empty; otherwise
		// _RewardDataList stays null, and RewardDataList returns null.
		if (appData.ContainsKey("reward") && !string.IsNullOrEmpty((string)appData["reward"])) {
			this._RewardDataList = new List<ItemApiData>();
			AppData reward = MiniJsonData.Deserialize((string)appData["reward"]);
			// An array adds each element in order, and a map adds each value with its key dropped;
			// any other JSON leaves an empty list.
			if (reward.IsArray) {
				foreach (AppData rewardItem in reward) {
					ItemApiData tmpItemApiData = new ItemApiData((AppData)rewardItem);

					this._RewardDataList.Add(tmpItemApiData);
				}
			} else if (reward.IsMap) {
				foreach (KeyValuePair<object, object> rewardItem in reward) {
					ItemApiData tmpItemApiData = new ItemApiData(rewardItem.Value as AppData);

					this._RewardDataList.Add(tmpItemApiData);
				}
			}
		}
	}

	/// <summary>スペシャルログインボーナスID</summary>
	public int SpLoginBonusId{ get; private set; }

	/// <summary>アセットバンドルID</summary>
	public int AssetBundleId{ get; private set; }

	/// <summary>お祝いタイトル</summary>
	public string Title{ get; private set; }

	/// <summary>お祝い文章</summary>
	public string Text{ get; private set; }

	/// <summary>始まり</summary>
	public System.DateTime OpenDate{ get; private set; }

	/// <summary>終わり</summary>
	public System.DateTime CloseDate{ get; private set; }

	/// <summary>プレゼント</summary>
    public ItemApiData RewardData
    {
        // Returns the first reward; this fails when the list is null or empty.
        get { return this._RewardDataList[0]; }
    }
	public List<ItemApiData> RewardDataList
	{
		get { return this._RewardDataList; }
	}

	/// <summary>音声再生</summary>
	public bool VoiceFlg{ get; private set; }

	/// <summary>BgmName</summary>
	public string BgmName{ get; private set; }
}
