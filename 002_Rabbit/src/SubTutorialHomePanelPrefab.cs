/*
 * Steps through objTutorialList the same way as the chapter select page. OnPins leaves for the
 * pins top panel through the scene manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubTutorialHomePanelPrefab : SubTutorialLoadPagePrefab
{
	public int index;
	public List<GameObject> objTutorialList = null;

	[SerializeField]
	private UILabel lblSubTutorial = null;

    /// <summary>
    /// The label is set when Unity starts the component rather than in InitLoadPagePrefab, so it
    /// does not depend on initialization being called.
    /// </summary>
    new private void Start()
    {
        UtilComponent.SetLabel(lblSubTutorial, MST_MESSAGE.TUTORIAL.HOME_PINS_SUB_TUTORIAL_TEXT);
    }
		        
    public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets = null)
    {
		UtilComponent.SetActive(objTutorialList[index], true);
    }

    public void OnNextTutoriarl()
	{
		UtilComponent.SetActive(objTutorialList[index], false);

		index++;

		if (objTutorialList.Count <= index) 
		{
			OnClosePage();
		} 
		else 
		{
			UtilComponent.SetActive(objTutorialList[index], true);
		}
	}

    public void OnPins()
    {
        PanelDisplayOption panelDispOpt = new PinsTopPanelDisplayOption();
        AppMgrs.scene.Next(panelDispOpt, false);
    }
}
