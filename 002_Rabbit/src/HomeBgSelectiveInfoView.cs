/*
 * Displays one selectable home background. Init sets the button and notice captions, and SetInfo
 * loads the background's image, name and description. ChangeState shows the set marker, set button
 * or gray overlay, and RunSetAnimation and PlaySetSe fire the set animation trigger and sound
 * effect.
 */
using UnityEngine;

public class HomeBgSelectiveInfoView : BaseDataView
{
	#region SerializeField
	[SerializeField]
	GameImageView thumbnail;
	[SerializeField]
	GameObject setIcon;
	[SerializeField]
	GameObject grayOut;
	[SerializeField]
	Animator animator;
	[SerializeField]
	UILabel name;
	[SerializeField]
	UILabel description;
	[SerializeField]
	GameObject notice;
	[SerializeField]
	GameObject setButton;
	[SerializeField]
	UILabel lblNotice;
	[SerializeField]
	UILabel lblSetButton;
	#endregion

	internal void Init()
	{
		UtilComponent.SetLabel(lblSetButton, MST_MESSAGE.OPTION.OPTION_SET);
		UtilComponent.SetLabel(lblNotice, MST_MESSAGE.OPTION.BG_NOTICE);
	}

	internal void SetInfo(MstBackgroundData bgData)
	{
		thumbnail.LoadBackGroundImage(bgData.BackgroundId);
		UtilComponent.SetLabel(name, bgData.Name);
		UtilComponent.SetLabel(description, bgData.Description);
		// Only background id 1 shows the notice and every other id hides it, so a view reused for
		// another background never keeps a stale notice visible.
		if (bgData.BackgroundId == 1)
		{
			UtilComponent.SetActive(notice, true);
		}
		else
		{
			UtilComponent.SetActive(notice, false);
		}
	}

	internal void ChangeState(State state)
	{
		var isSetIone = false;
		var isEnableSet = false;
		var isNotHaving = false;

		// All three flags start false, so each defined state turns on exactly one of the three
		// objects and hides the other two; a value outside the enum hides all three.
		switch (state)
		{
			case State.Set:
				isSetIone = true;
				break;
			case State.EnableSet:
				isEnableSet = true;
				break;
			case State.NotHaving:
				isNotHaving = true;
				break;
		}

		UtilComponent.SetActive(setIcon, isSetIone);
		UtilComponent.SetActive(setButton, isEnableSet);
		UtilComponent.SetActive(grayOut, isNotHaving);
	}

	internal void RunSetAnimation()
	{
		animator.SetTrigger("Set");
	}
	
	internal void PlaySetSe()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.PINS_EFFECT);
	}

	internal enum State
	{
		Set,
		EnableSet,
		NotHaving,
	}
}
