/*
 * Shows a confirmation dialog with buttons that open the terms of use or the privacy policy text.
 * Each button opens a scrolling text dialog on top of this one, closed by its OK button, and
 * leaves this dialog open.
 */
using UnityEngine;

/// <summary>
/// 利用規約、プライバシーポリシーの確認ダイアログ Android
/// </summary>
public class CheckTermsPrivacyPolicyDialog : BaseDialogController
{
 	[SerializeField] private UILabel termsButtonLabel;
	[SerializeField] private UILabel privacyPolicyButtonLabel;

	 /// <summary>
	 /// このコントローラが生成するダイアログのPrefabパス
	 /// </summary>
	 public override string Path { get { return "Prefabs/Dialog/CheckTermsPrivacyPolicyDialog"; } }

	 protected override void ViewActionPrep()
	 {
		 UtilComponent.SetLabel(lblMessage, MST_MESSAGE.USER_TERM.TERMS_PRIVACY_POLICY_MODAL_MESSAGE);
		 UtilComponent.SetLabel(termsButtonLabel, MST_MESSAGE.USER_TERM.TERMS_TITLE);
		 UtilComponent.SetLabel(privacyPolicyButtonLabel, MST_MESSAGE.USER_TERM.PRIVACY_POLICY_TITLE);
		 ViewPreped();
	 }

	 public void OnTermsButton()
	 {
		 // SetData picks the scroll dialog's Type1 layout, and the OK button is wired as its
		 // cancel button with the cancel sound.
		 DialogManager.Show<ScrollTextDialogController>().SetData(ScrollTextDialogController.DisplayType.Type1).SetMessage(MST_MESSAGE.USER_TERM.USER_TERMS_ANDROID_TEXT).SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.CANCEL);
	 }

	 public void OnPrivacyPolicy()
	 {
		 DialogManager.Show<ScrollTextDialogController>().SetData(ScrollTextDialogController.DisplayType.Type1).SetMessage(MST_MESSAGE.USER_TERM.PRIVACY_POLICY_ANDROID).SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.CANCEL);
	 }
}
