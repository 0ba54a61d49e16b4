/*
 * Turns one master row of an appeal event mission into typed fields. It decodes the JSON text
 * columns for rewards and mission content, plus the comma list of stage ids. Rewards get an extra
 * story entry when a scene is set. The remaining members derive a display name and story details
 * from these fields on each call.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// エモイベントミッションデータマスター.
/// </summary>
public class MstEventAppealContentData
{
	public MstEventAppealContentData(AppData appData)
	{
		this.appData = appData;	

		missionId = (int)appData["mission_id"];
		eventId = (int)appData["event_id"];
		mapId = (int)appData["map_id"];
		missionName = (string)appData["mission_name"];
		missionText = (string)appData["mission_text"];
		sceneId = (int)appData["scene_id"];
        clearCouont = (int)appData["clear_count"];

        // reward may be a JSON array or object, and object values are taken in enumeration order.
        // Any other JSON kind, or null or empty text, leaves the list empty.
        string jsonText = (string)appData["reward"];
        reward = new List<AppealEventRewardApiData>();
        if( !string.IsNullOrEmpty( jsonText ) ) {
            AppData rewardData = MiniJsonData.Deserialize(jsonText);
            if(rewardData.IsArray) {
                foreach (AppData item in rewardData) {
                    AppealEventRewardApiData rewardApiData = new AppealEventRewardApiData(item, null);
                    reward.Add(rewardApiData);
                }
            }
            else if(rewardData.IsMap) {
                foreach (KeyValuePair<object, object> entry in rewardData) {
                    AppData item = entry.Value as AppData;
                    AppealEventRewardApiData rewardApiData = new AppealEventRewardApiData(item, null);
                    reward.Add(rewardApiData);
                }
            }
            else {
                reward.Clear();
            }
        }

        // This check reads sceneId, so it must stay after sceneId is assigned above. The story
        // entry is built from this object and comes after all parsed rewards.
        if(isSetRewardStory) {
            reward.Add(new AppealEventRewardApiData(null, this));
        }

		stageIds = new List<int>();
        // stage_id is comma-separated text and ids of 0 or less are dropped, so "3,0,5" gives 3
        // and 5. An empty piece, as in "3,,5", makes int.Parse throw.
        if( !string.IsNullOrEmpty( (string)appData["stage_id"] ) ) {
            string[] jsonArray = ((string)appData["stage_id"]).Split( ',' );
            foreach( var json in jsonArray ) {
                int stageId = int.Parse( json );
                if ( stageId > 0 ) {
                    stageIds.Add( stageId );
                }
            }
        }

		// Mission content is parsed like the rewards but keyed by eventUnlockId, so two entries
		// with the same id make Add throw.
		jsonText = (string)appData["mission_content"];
		missionContent = new Dictionary<int,EventUnlockApiData>();
		if( !string.IsNullOrEmpty( jsonText ) ) {
            AppData missionContentData = MiniJsonData.Deserialize(jsonText);
            if(missionContentData.IsArray) {
                foreach (AppData item in missionContentData) {
                    EventUnlockApiData eventUnlockData = new EventUnlockApiData(item);
                    missionContent.Add(eventUnlockData.eventUnlockId, eventUnlockData);
                }
            }
            else if(missionContentData.IsMap) {
                foreach (KeyValuePair<object, object> entry in missionContentData) {
                    AppData item = entry.Value as AppData;
                    EventUnlockApiData eventUnlockData = new EventUnlockApiData(item);
                    missionContent.Add(eventUnlockData.eventUnlockId, eventUnlockData);
                }
            }
            else {
                missionContent.Clear();
            }
		}
	}

	#region Property
	public AppData appData { get; protected set; }					//!< JSONデータ
	public int missionId { get; private set; }						//!< ミッションID
	public int eventId { get; private set; }						//!< イベントID
	public int mapId { get; private set; }							//!< マップID
	public string missionName { get; private set; }					//!< ミッション名
	public string missionText { get; private set; }					//!< ミッションテキスト
	public int sceneId { get; private set; }						//!< シーンID
	public List<AppealEventRewardApiData> reward { get; private set; }		//!< 報酬
	public IDictionary<int, EventUnlockApiData> missionContent { get; private set; }    //!< ミッション内容
	public int clearCouont { get; private set; }                    //!< クリア回数
	public List<int> stageIds { get; private set; }                 //!< ライブステージID
	
	public string GetMissionName( string strFormatMissionName = "" )
	{
		// Without a name, the mission id is put into a format string: the caller's format when one
		// is given, otherwise the default message.
		if( missionName == null || missionName == string.Empty )
		{
			if( strFormatMissionName.Length == 0 )
			{
				strFormatMissionName = MESSAGE_DEFINE.EVENT.MISSION_CONTENT_NAME;
			}
			return string.Format( strFormatMissionName, missionId );
		}
		return missionName;
	}

	/// <summary>
	/// ストーリー（シーンレビュー導線）が設定されているか?
	/// </summary>
	public bool isSetRewardStory
	{
		get
		{
			// -1 marks no scene; any other value, including 0, counts as set.
			return ( sceneId != -1 );
		}
	}

	/// <summary>
	/// ストーリー、ムービー再生のミッションタイプなのか?
	/// </summary>
	public bool isStoryMission
	{
		get
		{
			bool ret = false;
			// True as soon as any content entry is a story or movie type; empty content gives
			// false.
			foreach( var missionContent in missionContent )
			{
				if( missionContent.Value.missionType == APP_DEFINE.EVENT.MISSION_TYPE.STORY ||
					missionContent.Value.missionType == APP_DEFINE.EVENT.MISSION_TYPE.MOVIE )
				{
					ret = true;
					break;
				}
			}
			return ret;
		}
	} 
	#endregion

	#region Public Function
	/// <summary>
	/// ミッションに内部する、シーンID取得.
	/// </summary>
	/// <returns>The scene I.</returns>
	public int GetSceneIdInMission()
	{
		// Returns clearScore of the first story or movie entry in enumeration order, which this
		// method reports as the scene id; -1 when there is none.
		int ret = -1;
		foreach( var missionContent in missionContent )
		{
			if( missionContent.Value.missionType == APP_DEFINE.EVENT.MISSION_TYPE.STORY ||
				missionContent.Value.missionType == APP_DEFINE.EVENT.MISSION_TYPE.MOVIE )
			{
				ret = missionContent.Value.clearScore;
				break;
			}
		}
		return ret;
	}
	#endregion
}
