/*
 * Fills the maintenance screen's labels when it appears and handles its buttons. The buttons open
 * a support page after a confirm dialog, open an external social link, go to the title page, or
 * reboot the app. ViewActionWillApper chooses the support URL and OnContactUs reads it later, so
 * the dialog uses the URL picked at the most recent appearance.
 */
using UnityEngine;

public class MaintenancePanelController : PanelController
{
#pragma warning disable 0649
    public UILabel lblVersion;
    public UILabel lblMaintenanceMessage;
    public UILabel lblMyInviteCode;
    public UITable tbMessage;

    public UILabel lblReboot;

    public UILabel lblTwitter;
    public UILabel lblContuctUs;
    public GameObject objConfig;
#pragma warning restore 0649

    private const string INQUIRY_URL = "https://support.example/inquiry/index.html";

    private string inquiryUrl = string.Empty;
    private string twitterUrl = "https://twitter.com/example_account?lang=ja";
    public string formatUserID = "ID {0}";

    protected override void ViewActionWillApper()
    {
        // When master data is available, the support URL comes from the message table; otherwise
        // the built-in constant is used.
        if (MasterSqlite.Instance.IsEnable)
        {
            inquiryUrl = MST_MESSAGE.USER_TERM.INQUIRY_ANDROID_URL;
        }
        else
        {
            inquiryUrl = INQUIRY_URL;
        }

        lblTwitter.SetLabel(MESSAGE_DEFINE.TITLE.TITLE_TWITTER);
        lblContuctUs.SetLabel(MESSAGE_DEFINE.TITLE.TITLE_CUNTUCT_US);
        lblReboot.SetLabel(MESSAGE_DEFINE.TITLE.TITLE_DATA_REBOOT);

        var message = GetOption<MaintenancePanelDisplayOption>().message;

        // An empty or null message leaves the label's existing text in place.
        if (!string.IsNullOrEmpty(message))
        {
            lblMaintenanceMessage.SetLabel(message);
        }

        lblVersion.SetLabel($"ver{APP_DEFINE.APPLICATION.DISPLAY_VERSION}");

        if (!string.IsNullOrEmpty(Cache.kvsUser.myInviteCode))
        {
            // With formatUserID "ID {0}" and invite code "AB12", the label reads "ID AB12".
            lblMyInviteCode.SetLabel(string.Format(formatUserID, Cache.kvsUser.myInviteCode));
        }

        // Runs after every label change so the table lays out using the new text sizes.
        tbMessage.Reposition();

        ViewDidApper();
    }

    public void OnContactUs()
    {
        DialogManager
            .Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MESSAGE_DEFINE.HELP.HELP_CONTACT_MESSAGE)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ =>
            {
                // 外部ブラウザで開く
                Application.OpenURL(inquiryUrl);
            })
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);
    }

    public void OnTapStart()
    {
        AppMgrs.page.Next(new TitlePageDisplayOption(), true);
    }

    public void OnReboot()
    {
        AppMgrs.app.Reboot();
    }

    public void OnConig()
    {
    }

    // Twitterを開く
    public void OnTwitter()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // A non-empty master value replaces the field, so later taps reuse it even if master data
        // is no longer available.
        if (MasterSqlite.Instance.IsEnable && !string.IsNullOrEmpty(MST_CONFING.TWITTER_URL))
        {
            twitterUrl = MST_CONFING.TWITTER_URL;
        }

        Application.OpenURL(twitterUrl);
    }
}
