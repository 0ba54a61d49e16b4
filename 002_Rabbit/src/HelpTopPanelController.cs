/*
 * Shows either a help list or an FAQ list in one scrollable table and switches between them when
 * the two tab buttons are clicked. Preparation fills the static labels and then calls ViewPreped.
 * Each time the panel appears, it calls ViewDidApper and then builds the help list, so help is the
 * tab shown by default. A tab switch recolors both tab sprites, blocks tab taps briefly, replaces
 * every row under the shared parent with rows built from cached master data, then lays out the
 * table and resets the scroll. The contact button opens a yes/no dialog whose yes opens the
 * inquiry URL.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Help top panel controller.
/// </summary>
public class HelpTopPanelController : PanelController
{

    /// <summary>
    /// Shared container for both lists; each tab switch destroys its children and refills it, so
    /// only one list exists at a time.
    /// </summary>
    [SerializeField]GameObject	helpParent		= null;
    [SerializeField]UITable		helpTable		= null;
	[SerializeField]UIScrollView scrollView		= null;
    /// <summary>
    /// Colliders of the two tab buttons, switched off for a short time by InactiveCollider.
    /// </summary>
    [SerializeField]BoxCollider	colFaq			= null;
	[SerializeField]BoxCollider	colHelp			= null;
    [SerializeField]UISprite	faqButtonSprite = null;
    [SerializeField]UISprite	helpButtonSprite = null;


    [Header("m_message用ラベル")]
    [SerializeField]UILabel		lblQuestion		= null;
    [SerializeField]UILabel		lblHelp			= null;
    [SerializeField]UILabel		lblContact		= null;


	// ===============================================  protectd methods  ================================================ //
	protected override void ViewActionPrep()
	{
        // 静的ラベル ０
        UtilComponent.SetLabel(lblQuestion	, MST_MESSAGE.HELP.HELP_QUESTION);
        UtilComponent.SetLabel(lblHelp		, MST_MESSAGE.HELP.HELP_BUTTON);
        UtilComponent.SetLabel(lblContact	, MESSAGE_DEFINE.HELP.HELP_CONTACT_US);

		ViewPreped();
	}

    /// <summary>
    /// Views the will appper.
    /// </summary>
    protected override void ViewActionWillApper()
    {
		// ViewDidApper runs before the list is built, and the help tab is selected again on every
		// appearance, not only the first.
		ViewDidApper();

        OnClickHelpBtn();
    }


	// ===============================================  public methods  ================================================ //
    /// <summary>
    /// Raises the click faq button event.
    /// </summary>
    public void OnClickFaqBtn()
    {

        // The selected tab gets "btn_blue" and the other "btn_waku"; OnClickHelpBtn applies the
        // same pair the other way round.
        faqButtonSprite.spriteName  = "btn_blue";
        helpButtonSprite.spriteName = "btn_waku";

        InactiveCollider();
        CreateFaqList();

        // Reset after the rebuild so the new list starts from its top instead of the old scroll
        // offset.
        scrollView.ResetPosition();
    }


    /// <summary>
    /// Raises the click help button event.
    /// </summary>
    public void OnClickHelpBtn()
    {

        helpButtonSprite.spriteName = "btn_blue";
        faqButtonSprite.spriteName  = "btn_waku";

        InactiveCollider();
        CreateHelpList();

        scrollView.ResetPosition();
    }

    /// <summary>
    /// Raises the click contact button event.
    /// </summary>
    public void OnClickContactBtn()
    {

        // Two-button dialog; only the yes button carries a callback, and no just closes with the
        // cancel sound.
        DialogManager.Show<ButtonStandardDialogController>(false)
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MESSAGE_DEFINE.HELP.HELP_CONTACT_MESSAGE)
            .SetDecideButton	(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (object[] obj) => { 
                Application.OpenURL(MST_MESSAGE.USER_TERM.INQUIRY_ANDROID_URL);
        })
            .SetCancelButton    (MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);                                                                      


    }



	// ===============================================  private methods  ================================================ //
    /// <summary>
    /// Creates the help list.
    /// </summary>
    private void CreateHelpList()
    {

        // Clearing first stops rows from the previous list (help or FAQ) from staying mixed into
        // the new one.
        UtilComponent.DestroyChildren(helpParent);

        foreach (KeyValuePair<int, MstHelpData> item in Cache.mst.help)
        {

            MstHelpData data = item.Value;

            // Each row is named after its helpId, one row per entry in the cached help master, in
            // dictionary enumeration order.
            HelpDataView view = PrefabBehaviour.Load<HelpDataView>(PREFAB_PATH.PARTS.HELP.HELP_DATA_VIEW, helpParent.transform, data.helpId.ToString());
            view.Init(data);
            view.ViewWillApper(null);
        }

        // Reposition runs once after all rows are added, so the table lays out the full set
        // together.
        helpTable.Reposition();
    }


    /// <summary>
    /// Creates the faq list.
    /// </summary>
    private void CreateFaqList()
    {

        UtilComponent.DestroyChildren(helpParent);

        foreach (KeyValuePair<int, MstFaqData> item in Cache.mst.faq)
        {

            MstFaqData data = item.Value;

            FaqDataView view = PrefabBehaviour.Load<FaqDataView>(PREFAB_PATH.PARTS.HELP.FAQ_DATA_VIEW, helpParent.transform, data.faqId.ToString());
            view.Init(data);
            view.ViewWillApper(null);
        }

        helpTable.Reposition();
    }


    /// <summary>
    /// Inactives the collider.
    /// </summary>
    private void InactiveCollider()
    {
		// Both tabs stop taking taps for 0.1 seconds, so a quick second tap cannot start another
		// rebuild while this one runs.
		colFaq.enabled  = false;
		colHelp.enabled = false;

		CallbackWaitForSeconds(() => {
			colFaq.enabled  = true;
			colHelp.enabled = true;
		}, 0.1f);
    }
}
