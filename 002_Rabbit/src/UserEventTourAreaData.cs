/*
 * Summarizes a tour area from the player's tour missions. The second constructor counts cleared
 * missions, notes whether any mission is ACTIVE, and derives the area status from the clear count.
 * The first constructor leaves the status NONE.
 */
using System.Collections;
using System.Collections.Generic;
using AppEventDefine = APP_DEFINE.EVENT;

public class UserEventTourAreaData 
{
	public AppEventDefine.MAP_STATUS areaStatus;

	public MstEventTourArea mTourAreaData {get; private set;}
	public int clearCount { get; private set; }
	public bool isActive{ get; private set; }

	public UserEventTourAreaData(MstEventTourArea mTourAreaData)
	{
		this.mTourAreaData = mTourAreaData;
		this.areaStatus = AppEventDefine.MAP_STATUS.NONE;
		this.clearCount = 0;
	}

	public UserEventTourAreaData(IDictionary<int, UserEventTourMissionData> uMissionData,MstEventTourArea mTourAreaData)
	{
		this.mTourAreaData = mTourAreaData;
		this.clearCount = 0;
		this.isActive = false;
		foreach (KeyValuePair<int, UserEventTourMissionData> pair in  uMissionData)
		{
			if(pair.Value.missionStatus == AppEventDefine.MISSION_STATUS.CLEAR)
			{
				this.clearCount ++;
			}
			if(pair.Value.missionStatus == AppEventDefine.MISSION_STATUS.ACTIVE)
			{
				this.isActive = true;
			}
		}
		this.areaStatus = this.ChackAreaStatus (uMissionData);
	}

	private AppEventDefine.MAP_STATUS ChackAreaStatus(IDictionary<int, UserEventTourMissionData> uMissionData)
	{
		// Example: with 4 missions, 4 cleared gives COMPLETE, 1 cleared gives CLEAR and none gives
		// NOT_SELECT. An empty dictionary gives COMPLETE, and isActive does not affect the status.
		if(this.clearCount == uMissionData.Count){
			return AppEventDefine.MAP_STATUS.COMPLETE;
		}
		if(this.clearCount > 0){
			return AppEventDefine.MAP_STATUS.CLEAR;
		}
		return AppEventDefine.MAP_STATUS.NOT_SELECT;
	}
}
