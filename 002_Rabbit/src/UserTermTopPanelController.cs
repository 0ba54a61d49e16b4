/*
 * User terms top panel. During prep it fills four labels from message master data, then reports
 * ready through ViewPreped. Each of the three button handlers opens a scroll text dialog in the
 * Type1 layout with a different message, and only an OK button that plays the cancel sound.
 */
using UnityEngine;

public class UserTermTopPanelController : PanelController {

    [SerializeField]
    UILabel lblUserTermTitle;
    [SerializeField]
    UILabel lblPrivacyPolicyTitle;
    [SerializeField]
    UILabel lblCopyrightTitle;
    [SerializeField]
    UILabel lblNotice;
    [Header("オフショア用")]
    [SerializeField]
    GameObject objPolicy;
    [SerializeField]
    GameObject objCopyright;

    protected override void ViewActionPrep()
    {
        // The labels are filled before ViewPreped, so the panel is prepared with its text already
        // set.
        UtilComponent.SetLabel (lblUserTermTitle, MST_MESSAGE.USER_TERM.TERM_ANDROID);
        UtilComponent.SetLabel (lblPrivacyPolicyTitle, MST_MESSAGE.USER_TERM.PRIVACY_POLICY_TITLE);
        UtilComponent.SetLabel (lblCopyrightTitle, MST_MESSAGE.USER_TERM.COPYRIGHT);
        UtilComponent.SetLabel (lblNotice, MST_MESSAGE.USER_TERM.USER_TERM_PANEL_NOTICE);

        ViewPreped ();
    }

    /// <summary>
    /// TermsOfUseDialog
    /// </summary>
    public void OnTermsButton()
    {
		// Shows the Android terms of use text.
		DialogManager.Show<ScrollTextDialogController>(false)
			.SetData(ScrollTextDialogController.DisplayType.Type1)
			.SetMessage(MST_MESSAGE.USER_TERM.USER_TERMS_ANDROID_TEXT)
			.SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.CANCEL);
    }
    /// <summary>
    /// PrivacyPolicyDialog
    /// </summary>
    public void OnPrivacyPolicy()
    {
		// Shows the Android privacy policy text.
		DialogManager.Show<ScrollTextDialogController>(false)
			.SetData(ScrollTextDialogController.DisplayType.Type1)
			.SetMessage(MST_MESSAGE.USER_TERM.PRIVACY_POLICY_ANDROID)
			.SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.CANCEL);
    }
    /// <summary>
    /// CopyRightDialog
    /// </summary>
    public void OnCopyright()
    {
		DialogManager.Show<ScrollTextDialogController>(false)
			.SetData(ScrollTextDialogController.DisplayType.Type1)
			.SetMessage(MST_MESSAGE.USER_TERM.COPY_RIGHT)
			.SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.CANCEL);
    }
}
