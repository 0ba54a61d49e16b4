/*
 * Steps through objTutorialList one entry at a time. Initialization shows the entry at index and
 * fills two labels. Each next tap hides the current entry, advances index, and then either shows
 * the following entry or closes the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubTutorialChapterSelectPanelPrefab : SubTutorialLoadPagePrefab
{
	public int index;
	public List<GameObject> objTutorialList = null;

	[SerializeField]
	private UILabel lblSubTutorial1 = null;

	[SerializeField]
	private UILabel lblSubTutorial2 = null;

    public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets = null)
    {
        UtilComponent.SetActive(objTutorialList[index], true);
		UtilComponent.SetLabel(lblSubTutorial1, MST_MESSAGE.TUTORIAL.STORY_CHAPTER_SELECT_SUB_TUTORIAL_TEXT_1);
		UtilComponent.SetLabel(lblSubTutorial2, MST_MESSAGE.TUTORIAL.STORY_CHAPTER_SELECT_SUB_TUTORIAL_TEXT_2);
    }

    public void OnNextTutoriarl()
    {
        UtilComponent.SetActive(objTutorialList[index], false);

        index++;

        // With three entries, the third tap moves index to 3, so Count <= index starts the close
        // instead of showing an entry.
        if (objTutorialList.Count <= index)
        {
            OnClosePage();
        }
        else
        {
            UtilComponent.SetActive(objTutorialList[index], true);
        }
    }
}
