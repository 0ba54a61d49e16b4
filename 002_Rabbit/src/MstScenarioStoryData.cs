/*
 * Holds one scenario story row, copied from server data into typed properties at construction.
 * Besides the row's own columns, it resolves its chapter from the cached master tables, and
 * through that chapter its part. Those tables must be loaded before any story row is built.
 */
using System;

/// <summary>
/// マスタデータストーリに関するデータクラス
/// </summary>
public class MstScenarioStoryData
{
	public AppData appData { get; protected set; }

	/// <summary>ストーリID</summary>
	public int storyId { get; private set; }
	/// <summary>ストーリ順</summary>
	public int storyNo { get; private set; }
	/// <summary>チャプターID</summary>
	public int chapterId { get; private set; }
	/// <summary>ストーリ名</summary>
	public string storyName { get; private set; }
	/// <summary>シーンID</summary>
	public int sceneId { get; private set; }
	/// <summary>背景画像名</summary>
	public string bgImageName { get; private set; }
	/// <summary>リワードID</summary>
	public int rewardId { get; private set; }
	/// <summary>ボイスフラグ</summary>
	public bool isVoice { get; private set; }
	/// <summary>エンディングタイプ</summary>
	public int endingType { get; private set; }
	/// <summary>サブスト開放に必要なストーリID</summary>
	public int selfUnlockId { get; private set; }
	/// <summary>他サブストにつられて開放されるストーリID</summary>
	public string otherUnlockId { get; private set; }
	/// <summary>シナリオオープン日時</summary>
	public DateTime openDate { get; private set; }
	/// <summary>初回クリア報酬</summary>
	public AppData firstClearReward { get; private set; }
	/// <summary>報酬演出タイプ</summary>
	public int rewardEffectType { get; private set; }
	public MstScenarioPartData partData { get; private set; }
	public MstScenarioChapterData chapterData { get; private set; }


	public MstScenarioStoryData(AppData appData)
	{
		this.appData = appData;
		storyId = (int)appData["story_id"];
		storyNo = (int)appData["story_no"];
		chapterId = (int)appData["chapter_id"];
		storyName = (string)appData["story_name"];
		sceneId = (int)appData["scene_id"];
		bgImageName = (string)appData["bg_image_name"];
		rewardId = (int)appData["reward_id"];
		// voice_flg is read as an integer: zero means no voice, and any other value means voice.
		isVoice = (((int)appData["voice_flg"]) == 0 ? false : true);
		endingType = (int)appData["ending_type"];
		selfUnlockId = (int)appData["self_unlock_id"];
		otherUnlockId = (string)appData["other_unlock_id"];
		openDate = (DateTime)appData["open_date"];
		// An empty or null first_clear_reward leaves firstClearReward null; otherwise the string
		// is passed to MiniJsonData.Deserialize.
		if(!string.IsNullOrEmpty((string)appData["first_clear_reward"])){
			firstClearReward = MiniJsonData.Deserialize((string)appData["first_clear_reward"]);
		}
		rewardEffectType = (int)appData["reward_effect_type"];

		// Order matters here: the part is found by the chapter's partId, so the chapter must
		// resolve first.
		chapterData = Cache.mst.scenarioChapter[chapterId];
		partData = Cache.mst.scenarioPart[chapterData.partId];
	}
}
