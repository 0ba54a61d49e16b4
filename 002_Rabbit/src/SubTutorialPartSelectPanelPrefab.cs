/*
 * Fills three message labels on initialization. It skips the base initializer, so no display-only
 * target is loaded and no close is started here.
 */
using UnityEngine;

public class SubTutorialPartSelectPanelPrefab : SubTutorialLoadPagePrefab
{
	[SerializeField]
	private UILabel tutorialMessage1 = null;

	[SerializeField]
	private UILabel tutorialMessage2 = null;

	[SerializeField]
	private UILabel tutorialMessage3 = null;

	public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets = null)
	{
		tutorialMessage1.SetLabel(MST_MESSAGE.TUTORIAL.STORY_PART_SELECT_SUB_TUTORIAL_TEXT_1);
		tutorialMessage2.SetLabel(MST_MESSAGE.TUTORIAL.STORY_PART_SELECT_SUB_TUTORIAL_TEXT_2);
		tutorialMessage3.SetLabel(MST_MESSAGE.TUTORIAL.STORY_PART_SELECT_SUB_TUTORIAL_TEXT_3);
	}
}
