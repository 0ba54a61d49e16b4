/*
 * Holds one player's state for a single event mission: its status, unique id, selection and
 * per-condition progress, kept as EventUnlockApiData objects keyed like the master missionContent.
 * UpdataUserMissionContentData applies a server record, while the SetMissionContent overloads and
 * ReleaseMissionContent change the state locally. The score properties turn the first condition's
 * progress into gauge values. scoreProgress holds the last shown value until UpdateScoreProgress
 * is called.
 */
using System.Collections.Generic;
using System.Linq;
using AppDefine = APP_DEFINE.EVENT;

public class UserEventMissionContentData
{
	public AppDefine.MISSION_STATUS missionStatus;
	public UserEventMissionContentData(MstEventMissionContentData mContentData)
	{
		this.mContentData = mContentData;
		this.missionId = mContentData.missionId;
		this.missionUniqueId = string.Empty;
		this.missionStatus = AppDefine.MISSION_STATUS.NONE;

		// Each master condition gets its own EventUnlockApiData built from that condition's
		// appData, so server progress can update it without touching the master object.
		this.missionContentData = this.mContentData.missionContent.ToDictionary(e => e.Key, e => new EventUnlockApiData(e.Value.appData));
	}
	
	public MstEventMissionContentData mContentData { get; private set; }
	public int missionId { get; private set; }
	public string missionUniqueId { get; private set; }
	public IDictionary<int, EventUnlockApiData> missionContentData { get; private set;}
	public bool isSelect { get; private set;}
	
	public void UpdataUserMissionContentData(AppData appData,int eventId)
	{
		this.missionUniqueId = (string)appData["mission_unique_id"];
		// Only the master record is swapped; missionId and the condition entries built in the
		// constructor stay as they were.
		this.mContentData = Cache.mst.eventMissionContentData[eventId][(int)appData["mission_id"]];
		// clear_flg 1 forces CLEAR whatever status says. isSelect below still follows status
		// alone, so a cleared record with status 1 is both CLEAR and selected.
		if ((int)appData["clear_flg"] == 1)
		{
			this.missionStatus = AppDefine.MISSION_STATUS.CLEAR;
		}
		else
		{
			this.missionStatus = UtilComponent.ConvertEnumVaule<AppDefine.MISSION_STATUS>((int)appData["status"]);
		}
		this.isSelect = (int)appData["status"] == 1 ? true : false;

		var data = (string)appData["mission_data"];
		if (!string.IsNullOrEmpty(data))
		{
			// mission_data arrives as a JSON string holding either an array or a keyed object of
			// conditions. Each condition's id picks the entry to update, and an id not built in
			// the constructor throws KeyNotFoundException.
			AppData missionData = MiniJsonData.Deserialize(data);
			if(missionData.IsArray)
			{
				foreach (AppData contentData in missionData)
				{
					this.missionContentData[(int)contentData["id"]].UpdateEventUnlockApiData(contentData);
				}
			}else if(missionData.IsMap){
				foreach (KeyValuePair<object,object> datapair in missionData)
				{
					AppData contentData = datapair.Value as AppData;
					this.missionContentData[(int)contentData["id"]].UpdateEventUnlockApiData(contentData);
				}
			}
		}
	}
	/// <summary>
	/// 達成値(最初の解放条件の進捗. 減算型は残りの値)
	/// </summary>
	public int score
	{
		get
		{
			// Returns the progress of the first entry the enumeration yields and ignores any
			// others; it returns 0 when there are no conditions.
			foreach (EventUnlockApiData content in this.missionContentData.Values)
			{
				return content.progressScore;
			}
			return 0;
		}
	}

	/// <summary>
	/// ゲージに出す値. 加算型は達成値をクリア値で頭打ちにしたもの、減算型は残りの値.
	/// </summary>
	public int displayScore
	{
		get
		{
			if (this.mContentData.countType == AppDefine.MISSION_COUNT_TYPE.COUNT_UP)
			{
				// Example: COUNT_UP with score 120 and clearScore 100 shows 100.
				return System.Math.Min(this.score, this.mContentData.clearScore);
			}
			return this.score;
		}
	}

	private int? displayedScore;
	/// <summary>
	/// ゲージに表示済みの値. 初めて読まれた時の displayScore で、UpdateScoreProgress で displayScore に追いつく.
	/// 差があればゲージが scoreProgress から displayScore へ動く.
	/// </summary>
	public int scoreProgress
	{
		get
		{
			if (this.displayedScore == null)
			{
				this.displayedScore = this.displayScore;
			}
			return this.displayedScore.Value;
		}
	}

	/// <summary>
	/// クリア演出中か
	/// </summary>
	public bool isPaleyClearAnimation { get; private set; }

	public void SetIsPalyAnimation(bool isPlay)
	{
		this.isPaleyClearAnimation = isPlay;
	}

	public void SetClearMissionStatus()
	{
		this.missionStatus = AppDefine.MISSION_STATUS.CLEAR;
	}

	public void UpdateScoreProgress()
	{
		// Call this after the gauge has shown its change, so that the next scoreProgress read
		// matches displayScore.
		this.displayedScore = this.displayScore;
	}
		
	public void SetMissionContent(string missionUniqueId)
	{
		this.missionStatus = AppDefine.MISSION_STATUS.ACTIVE;
		this.missionUniqueId = missionUniqueId;
		this.isSelect = true;
	}

	/// <summary>
	/// 状態を指定して設定する. missionUniqueId が null なら今の値のまま.
	/// </summary>
	public void SetMissionContent(AppDefine.MISSION_STATUS missionStatus, string missionUniqueId = null)
	{
		this.missionStatus = missionStatus;
		if (missionUniqueId != null)
		{
			this.missionUniqueId = missionUniqueId;
		}
		// Any status other than ACTIVE clears the selection.
		this.isSelect = missionStatus == AppDefine.MISSION_STATUS.ACTIVE;
	}

	public void ReleaseMissionContent()
	{
		// missionUniqueId is kept; only the status and selection change.
		this.missionStatus = AppDefine.MISSION_STATUS.INTERRUPT;
		this.isSelect = false;
	}
}
