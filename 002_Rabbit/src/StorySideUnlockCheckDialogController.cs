/*
 * Unlock-check dialog for side stories. Init sets the labels and shows the story button only when
 * the stage is released. The live button checks the HP cost, using the retry cost for released
 * stages, and the character count. If either check fails it runs cancelAction, and otherwise it
 * calls decideAction with false. The story button calls decideAction with true.
 */
using UnityEngine;

public class StorySideUnlockCheckDialogController : StoryUnlockCheckDialogController
{
	public override string Path 
	{
		get
		{
			return "Prefabs/Dialog/Story/StorySideUnlockCheckDialog";
		}
	}

	public UILabel lblDetailConditionTitle;

	public override void Init()
	{

		UtilComponent.SetLabel(lblDetailConditionTitle, MST_MESSAGE.MST_UNLOCK.DETAIL_CONDISION_TITLE);

		UtilComponent.SetLabel(lblRead, MST_MESSAGE.STORY.READ_STORY);
		UtilComponent.SetActive(objStoryButton, isRelease);

		gridButton.Reposition();

		ScenarioStageInfo();
	}

	#region Event

	public override void OnLiveButton()
	{
		int lostHp = mScenarioStageData.lost_hp;

		if(isRelease)
		{
			// A released stage charges retlyLostHp instead of lost_hp.
			lostHp = mScenarioStageData.retlyLostHp;
		}

		if(!Cache.user.param.CheckHp(lostHp))
		{
			if(cancelAction != null)
			{
				cancelAction();
			}
			return;
		}
			
		// A live is not started when the user already has too many characters; cancelAction runs
		// instead.
		if(Cache.user.CheckOverCharaCount())
		{
			if(cancelAction != null)
			{
				cancelAction();
			}
			return;
		}

		if (decideAction != null)
		{
			decideAction(false);
		}
	}

	public override void OnStoryButton()
	{
		if (decideAction != null)
		{
			decideAction(true);
		}	
	}

	public override void OnAndroidBackButton()
	{
		// cancelAction runs before the base back-button handling.
		if (cancelAction != null)
		{
			cancelAction();
		}
		base.OnAndroidBackButton ();
	}
    #endregion
}
