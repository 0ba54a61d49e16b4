/*
 * Wraps one appeal-event reward, which is either an item reward built from a reward entry or a
 * story reward built from a mission when no entry is given. For a story reward the name and ID
 * come from the mission and its scene, not from the item.
 */
using System.Linq;

/// <summary>
/// アピールイベントの報酬
/// アイテム報酬はマスターの報酬JSONの1件（appData）から、ストーリー報酬はappDataなしでミッション（contentData）から作る
/// </summary>
public class AppealEventRewardApiData : ItemApiData
{
	private readonly MstEventAppealContentData _contentData;

	public AppealEventRewardApiData(AppData appData, MstEventAppealContentData contentData)
		: base(appData ?? TreeData.Map)
	{
		_contentData = contentData;
		_isStoryReward = (appData == null && contentData != null);
	}

	/// <summary>
	/// ストーリー（シーン）の報酬か
	/// </summary>
	public bool _isStoryReward { get; private set; }

	/// <summary>
	/// ストーリー報酬がムービーか（ムービー再生のミッション）
	/// ミッションの報酬を読み込む途中で作られるため、参照時に判定する
	/// </summary>
	public bool _isMovie
	{
		get
		{
			// This is checked on every read, so missions added to the content after construction
			// are counted. It is false whenever missionContent is null.
			return _isStoryReward && _contentData.missionContent != null
				&& _contentData.missionContent.Values.Any(e => e.missionType == APP_DEFINE.EVENT.MISSION_TYPE.MOVIE);
		}
	}

	/// <summary>
	/// 報酬名（ストーリー報酬はミッション名）
	/// </summary>
	public string rewardName { get { return _isStoryReward ? _contentData.GetMissionName() : itemName; } }

	/// <summary>
	/// 報酬の種類
	/// </summary>
	public APP_DEFINE.DROP_TYPE rewardDropType { get { return dropType; } }

	/// <summary>
	/// 報酬のID（ストーリー報酬はシーンID）
	/// </summary>
	public int rewardId { get { return _isStoryReward ? _contentData.sceneId : itemId; } }
}
