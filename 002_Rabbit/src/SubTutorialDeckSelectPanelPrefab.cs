/*
 * Shows one tutorial object and its label on initialization. The next tap hides it and starts the
 * base close sequence, which ends by running the end action and destroying the object.
 */
using UnityEngine;

public class SubTutorialDeckSelectPanelPrefab : SubTutorialLoadPagePrefab
{
    public GameObject objTutorial = null;

    [SerializeField]
	private UILabel lblSubTutorial = null;

    public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets = null)
    {
        UtilComponent.SetActive(objTutorial, true);
		UtilComponent.SetLabel(lblSubTutorial, MST_MESSAGE.TUTORIAL.LIVE_DECK_SELECT_SUB_TUTORIAL_TEXT);
    }

    public void OnNextTutoriarl()
    {
        UtilComponent.SetActive(objTutorial, false);
        OnClosePage();
    }
}
