/*
 * Story row for item-unlock stories. After the base Init, each icon in unlockIconList shows the
 * cleared or uncleared item sprite, based on the unlockClearDataList entry at the same index.
 * OnStoryData opens the unlock check dialog. Deciding true stores the scenario in
 * Cache.storySelectData and moves to the adventure scene, while deciding false goes to deck select
 * for the scenario live. How cancel behaves depends on what SetStoryDataAction and
 * SetModalCancelButtonCallback stored beforehand.
 */
using System;
using System.Collections.Generic;

public class StoryItemDataView : StoryDataView
{
	/*------------------------------------------------
	アイテムアンロックアイコン
	------------------------------------------------*/
	public List<UISprite> unlockIconList;

	public override void Init(MstScenarioStoryData mStoryData, AppData storyData)
	{
		base.Init(mStoryData, storyData);
		/*------------------------------------------------
		アイテムアンロックアイコンの取得
		------------------------------------------------*/
		int count = 0;
		foreach (UISprite unlockIcon in unlockIconList)
		{
			bool itemStatus = false;
			// Icons beyond the end of unlockClearDataList show as not cleared.
			if (count < unlockClearDataList.Count)
			{
				itemStatus = (unlockClearDataList[count].status == 1);
			}
			// An entry with status 1 gives variant 2, and anything else gives 1. For example,
			// entries [1,0] with three icons give 2, 1, 1.
			int status = (!itemStatus) ? 1 : 2;
			UtilComponent.SetSprite(unlockIcon, string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, mStoryData.partData.partId, status));
			count++;
		}
	}

	protected override void SetStoryInfo()
	{
		UtilComponent.SetLabel(lblTitle, mStoryData.storyName);
		// The chapter number and story number strings are joined with no separator added.
		UtilComponent.SetLabel(lblStoryNo, string.Format(MST_MESSAGE.STORY.CHAPTER_NO, mStoryData.chapterData.chapterNo) + string.Format(MST_MESSAGE.STORY.STORY_NO, mStoryData.storyNo));
	}

	/// <summary>
	/// Set by StoryItemCheckModalController: when the unlock check is cancelled, a row of the
	/// whole-part list (isReturnModal) runs storyDataAction to reopen the list modal; any other row
	/// runs the list modal's own cancel action.
	/// </summary>
	private Action storyDataAction;
	private bool isReturnModal;
	private Action<ModalDisplayOption> modalCancelButtonCallback;

	public void SetStoryDataAction(Action action, bool isReturnModal)
	{
		this.storyDataAction = action;
		this.isReturnModal = isReturnModal;
	}

	public void SetModalCancelButtonCallback(Action<ModalDisplayOption> callback)
	{
		this.modalCancelButtonCallback = callback;
	}

	public void OnStoryData()
	{
		StoryUnlockCheckDialogController storyUnlockCheckDialogController = DialogManager.Show<StoryUnlockCheckDialogController>();
		storyUnlockCheckDialogController.SetData(mStoryData.selfUnlockId, lockedFlgList, unlockClearDataList, isRelease);
		storyUnlockCheckDialogController.SetTitle(string.Format(MST_MESSAGE.MST_UNLOCK.STORY, mStoryData.partData.partNo, mStoryData.chapterData.chapterNo, mStoryData.storyNo, mStoryData.storyName));
		storyUnlockCheckDialogController.SetDecideAction(delegate(object[] args)
		{
			if ((bool)args[0])
			{
				DialogManager.HideAll();
				Cache.storySelectData.SetScenarioData(mStoryData);
				Cache.storySelectData.chapterImageName = mStoryData.chapterData.chapterImageName;
				AppMgrs.scene.Next(new AdventurePageDsiplayOption(), new AdventurePanelDisplayOption(false));
			}
			else
			{
				SelectionScenarioLive();
			}
		});
		// If neither action was set, the dialog gets no cancel action.
		if (storyDataAction != null || modalCancelButtonCallback != null)
		{
			storyUnlockCheckDialogController.SetCancelAction(delegate(object[] args)
			{
				// When isReturnModal is true but storyDataAction is null, the modal cancel
				// callback runs instead.
				if (isReturnModal && storyDataAction != null) { storyDataAction(); }
				else if (modalCancelButtonCallback != null) { modalCancelButtonCallback(null); }
			});
		}
	}

	private void SelectionScenarioLive()
	{
		// Ignored while the page manager, the access manager or this view is busy.
		if (AppMgrs.page.isProcess || AppMgrs.access.isProcess || isProcess)
		{
			return;
		}
		Cache.storySelectData.SetScenarioData(mStoryData);
		Cache.storySelectData.chapterImageName = mStoryData.chapterData.chapterImageName;
		int stageID = -1;
		MstUnlockData mstUnlockData = Cache.mst.unlock[Cache.storySelectData.mStory.selfUnlockId];
		// The stage_id of the last condition wins; with no conditions, stageID stays -1.
		foreach (AppData unlockCondition in mstUnlockData.unlockCondition)
		{
			stageID = unlockCondition["stage_id"];
		}
		MstScenarioStageData mstScenarioStageDataOne = Cache.mst.GetMstScenarioStageDataOne(stageID);
		MstScenarioStageGroupData scenarioStageData = Cache.mst.scenarioStageGroupData[mstScenarioStageDataOne.stage_group_id];
		// isRelease is passed on with the stage and story id for the scenario live.
		MusicInterface.Instance.SetScenarioLiveInfo(mstScenarioStageDataOne, scenarioStageData, Cache.storySelectData.mStory.storyId, isRelease, APP_DEFINE.LIVE.STAGE_KIND.SCENARIO);
		AppMgrs.scene.Next(new LiveScenarioDeckSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE));
	}
}
