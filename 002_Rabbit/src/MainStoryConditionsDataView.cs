using System;
using static APP_DEFINE.MST_UNLOCK;

/// <summary>
/// Main-story variant whose message shows the stage group name or the chapter and story numbers in
/// place of the stored text.
/// </summary>
public class MainStoryConditionsDataView : ConditionsDataView
{
	protected override void SetConditionsInfo()
	{
		string empty = string.Empty;
		// MinValue marks "no story_id"; it is printed as is if a STORY condition has no story_id
		// key.
		int num = int.MinValue;
		int num2 = int.MinValue;
		if (unlockcConditionData.appData.ContainsKey("stage_id"))
		{
			MstStageData mstStageDataOne = Cache.mst.GetMstStageDataOne(unlockcConditionData.appData["stage_id"]);
			empty = Cache.mst.stageGroup[mstStageDataOne.stage_group_id].name;
		}
		if (unlockcConditionData.appData.ContainsKey("story_id"))
		{
			num = Cache.mst.scenarioStory[unlockcConditionData.appData["story_id"]].chapterData.chapterNo;
			num2 = Cache.mst.scenarioStory[unlockcConditionData.appData["story_id"]].storyNo;
		}
		switch (unlockcConditionData.conditionGroup)
		{
		case CONDITION_GROUP.LIVE:
			UtilComponent.SetLabel(lblUnlockMessage, $"{empty}");
			break;
		case CONDITION_GROUP.STORY:
			UtilComponent.SetLabel(lblUnlockMessage, $"{string.Format(MST_MESSAGE.MST_UNLOCK.STORY_CLEAR,num,num2)}");
			break;
		// Only LIVE and STORY conditions reach this view; any other group that gets here throws.
		default:
			throw new Exception();
		}
	}
}
