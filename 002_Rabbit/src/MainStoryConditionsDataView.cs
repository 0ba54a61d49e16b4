/*
 * Replaces the base unlock text for the main story with text built from the masters. A LIVE
 * condition shows the stage group name of its stage_id, and a STORY condition formats the chapter
 * and story numbers of its story_id through STORY_CLEAR. Every other group throws. The base class
 * calls this method only for rank, live, story and style, so RANK and STYLE conditions throw here.
 */
using System;
using static APP_DEFINE.MST_UNLOCK;

public class MainStoryConditionsDataView : ConditionsDataView
{
	protected override void SetConditionsInfo()
	{
		string stageGroupName = string.Empty;
		// If story_id is absent, both numbers keep int.MinValue.
		int chapterNo = int.MinValue;
		int storyNo = int.MinValue;
		if (unlockcConditionData.appData.ContainsKey("stage_id"))
		{
			MstStageData mstStageDataOne = Cache.mst.GetMstStageDataOne(unlockcConditionData.appData["stage_id"]);
			stageGroupName = Cache.mst.stageGroup[mstStageDataOne.stage_group_id].name;
		}
		if (unlockcConditionData.appData.ContainsKey("story_id"))
		{
			chapterNo = Cache.mst.scenarioStory[unlockcConditionData.appData["story_id"]].chapterData.chapterNo;
			storyNo = Cache.mst.scenarioStory[unlockcConditionData.appData["story_id"]].storyNo;
		}
		switch (unlockcConditionData.conditionGroup)
		{
		case CONDITION_GROUP.LIVE:
			UtilComponent.SetLabel(lblUnlockMessage, $"{stageGroupName}");
			break;
		case CONDITION_GROUP.STORY:
			UtilComponent.SetLabel(lblUnlockMessage, $"{string.Format(MST_MESSAGE.MST_UNLOCK.STORY_CLEAR,chapterNo,storyNo)}");
			break;
		default:
			throw new Exception();
		}
	}
}
