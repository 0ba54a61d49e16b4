using UnityEngine;


/// <summary>
/// Voice row read entirely in the constructor; every key is required.
/// </summary>
public class MstVoiceData
{
	public MstVoiceData(AppData appData)
    {
		voiceId = (int)appData["voice_id"];
		charaProfileId = (int)appData["chara_profile_id"];
		playType = (int)appData["play_type"];
		message = (string)appData["message"];
		cueName = (string)appData["cue_name"];
		fileName = (string)appData["file_name"];
		trust = (int)appData["trust"];
		groupingElement = UtilComponent.ConvertEnumVaule<APP_DEFINE.VOICE.GROUPING_ELEMENT>((int)appData["grouping_element"]);
		// A display profile id of 0 or less falls back to chara_profile_id, so -1 with profile 12
		// gives 12.
		displayCharaProfileId = (int)appData["display_chara_profile_id"] <= 0 ? (int)appData["chara_profile_id"] : (int)appData["display_chara_profile_id"];
	}

	/// <summary>
	/// ボイスID
	/// </summary>
	public int voiceId { get; private set; }

	/// <summary>
	/// キャラクタープロフィールID
	/// </summary>
	public int charaProfileId { get; private set; }

	/// <summary>
	/// 表示キャラクタープロフィールID
    /// 特殊形態の場合に特別なベースIDを設定する
	/// </summary>
	public int displayCharaProfileId { get; private set; }

	/// <summary>
	/// 再生トリガー
    /// 1:タップ 2:タイマー 3:ストーリー 4:その他
	/// </summary>
	public int playType { get; private set; }

	/// <summary>
	/// テキストメッセージ
	/// </summary>
	public string message { get; private set; }

	/// <summary>
	/// キューシート名
	/// </summary>
	public string cueName { get; private set; }

	/// <summary>
	/// ファイル名
	/// </summary>
	public string fileName { get; private set; }

    /// <summary>
    /// 志段
    /// </summary>
    public int trust { get; private set; }

    /// <summary>
    /// 志段による演出分類の要素
    /// </summary>
    public APP_DEFINE.VOICE.GROUPING_ELEMENT groupingElement { get; private set; }
}
