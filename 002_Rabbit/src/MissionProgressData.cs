/*
 * Holds three mission flags. Each flag is true only when that mission's "status" in the record
 * equals 1, and the parameterless constructor sets all three to false.
 */
using UnityEngine;

public class MissionProgressData
{
	public bool isComboMission;
	public bool isMissMission;
	public bool isScoreMission;

	public MissionProgressData(AppData appData)
	{
		// Any status other than 1 counts as not achieved.
		isComboMission = (int)appData["combo"]["status"] == 1;
		isMissMission = (int)appData["miss"]["status"] == 1;
		isScoreMission = (int)appData["score"]["status"] == 1;
	}

    public MissionProgressData()
    {
        isComboMission = false;
        isMissMission = false;
        isScoreMission = false;
    }
}
