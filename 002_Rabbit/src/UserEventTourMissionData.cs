/*
 * Holds one player's tour mission state: its status, unique id, selection and per-condition
 * progress, built as EventUnlockApiData objects from the master conditions. CreateUserMissionData
 * fills it from a server record; until that runs, these values keep their constructor defaults.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AppDefine = APP_DEFINE.EVENT;

public class UserEventTourMissionData 
{
	public AppDefine.MISSION_STATUS missionStatus;
	public UserEventTourMissionData(MstEventTourMissionData mTourMissionData)
	{
		this.mTourMissionData = mTourMissionData;
		this.missionUniqueId = string.Empty;
		this.missionStatus = AppDefine.MISSION_STATUS.NONE;
		this.isSelect = false;

		this.missionContentData = mTourMissionData.missionContent.ToDictionary(e => e.Key, e => new EventUnlockApiData(e.Value.appData));
	}

	public MstEventTourMissionData mTourMissionData { get; private set; }
	public string missionUniqueId { get; private set; }
	public IDictionary<int, EventUnlockApiData> missionContentData { get; private set;}
	public bool isSelect { get; private set;}


	public void CreateUserMissionData(AppData appData, int eventId)
	{
		this.missionUniqueId = (string)appData["mission_unique_id"];
		// Swaps the master record by tour_mission_id; the condition entries built in the
		// constructor are kept.
		this.mTourMissionData =  Cache.mst.eventTourMissionData[eventId][(int)appData["tour_mission_id"]];
		// clear_flg 1 forces CLEAR, while isSelect still follows status alone.
		if ((int)appData["clear_flg"] == 1)
		{
			this.missionStatus = AppDefine.MISSION_STATUS.CLEAR;
		}
		else
		{
			this.missionStatus =  UtilComponent.ConvertEnumVaule<AppDefine.MISSION_STATUS> ((int)appData ["status"]);
		}
		this.isSelect = (int)appData["status"] == 1 ? true : false;
		
		var data = (string)appData["mission_data"];
		if (!string.IsNullOrEmpty(data))
		{
			// mission_data is a JSON string holding an array or a keyed object of conditions. Each
			// condition's id picks the entry to update, and an unknown id throws
			// KeyNotFoundException.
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
}
