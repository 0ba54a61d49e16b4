/*
 * Shows the title screen of a character story. It activates the title view, resets its animator,
 * sets the story background, shows the title from the character story master for the scene and
 * stops the BGM.
 */
using UnityEngine;

public class CharaStoryAdvTitleViewComponent : AdvTitleViewComponent
{

	public CharaStoryAdvTitleViewComponent() {
	}

	public override void ViewPrepStoryTitle (int sceneId) {
		UtilComponent.SetActive(adventureView.titleViewr, true);
		animatorTitleView = GetComponent<Animator>();
		// Rebind resets the animator, so the title animation starts again from its first state on
		// every call.
		animatorTitleView.Rebind();
		adventureView.adventureUi.SetBackground(Cache.storySelectData.mstCharaStoryData.bgImageName);

		ViewStoryTitle(sceneId);
	}

	protected override void ViewStoryTitle (int sceneId) {
		animatorTitleView.SetBool("isTitleView", true);

		MstCharaStoryData mstCharaStoryData = Cache.mst.charaStoryData[sceneId];
		UtilComponent.SetLabel(lblTitleName, mstCharaStoryData.title);
		
		// BGM 停止
		AppMgrs.audio.StopBgm ();
	}

	public void AnimEventPlaySe() {
		AppMgrs.audio.PlaySe("advse_0001");
	}
}
