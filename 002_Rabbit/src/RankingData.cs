using System.Collections.Generic;

public sealed class RankingData
{
	/// <summary>
	/// ランキング情報
	/// </summary>
	/// <param name="response">リクエスト1件分のレスポンス</param>
	/// <param name="rankingUserBrooch">ID</param>
	public RankingData(AppData response,
					   Dictionary<string, UserBroochData> rankingUserBrooch)
	{
		Rank = (int)response["rank"];
		UserId = (string)response["user_id"];
		UserRank = (int)response["user_rank"];
		Nickname = (string)response["nickname"];

		PinsId = (int)response["pins_id"];
		MainCenterCharaId = (int)response["main_center_chara_id"];
        MainCenterCharaLv = (int)response["main_center_chara_lv"];
		Score = (int)response["score"];

		// Any positive flag value counts as set; zero or negative counts as unset.
		MainCenterCharaSecretFlg = (int)response["main_center_chara_secret_flg"] > 0 ? true : false;
		// The brooch ids arrive as a comma-separated string and are resolved against the shared
		// map.
		MainCenterCharaSetBrooch = RankingTranslater.ToUserBroochs((string)response["main_center_chara_set_brooch_unique_ids"],
																  rankingUserBrooch);
	}

	/// <summary>
	/// 順位
	/// </summary>
	public int Rank { get; private set; }
	/// <summary>
	/// ユーザーID
	/// </summary>
	public string UserId { get; private set; }
	/// <summary>
	/// ニックネーム
	/// </summary>
	public string Nickname { get; private set; }
	/// <summary>
	/// ユーザーのランク
	/// </summary>
	public int UserRank { get; private set; }
	/// <summary>
	/// 点数
	/// </summary>
	public int Score { get; private set; }
	/// <summary>
	/// 設定しているセンターキャラクターのID
	/// </summary>
	public int MainCenterCharaId { get; private set; }
	/// <summary>
	/// 設定しているセンターキャラクターのレベル
	/// </summary>
	public int MainCenterCharaLv { get; private set; }
	/// <summary>
	/// 設定ピンズ
	/// </summary>
	public int PinsId { get; private set; }
	/// <summary>
	/// 真アイドル開放フラグ
	/// </summary>
	public bool MainCenterCharaSecretFlg { get; private set; }
	/// <summary>
	/// 設定指輪
	/// </summary>
	public List<UserBroochData> MainCenterCharaSetBrooch { get; private set; }
}
