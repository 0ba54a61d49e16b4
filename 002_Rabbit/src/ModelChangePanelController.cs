/*
 * Drives a panel for moving a player's account to another device, with an ID-and-password route
 * and a Google Play route in two tabs. Preparing the view sets the static labels and requests code
 * data from the server. The success handler then picks create or login mode from whether the
 * cached user has an account id, shows or hides the Google tab from the response's google_flg, and
 * only then calls ViewPreped. Button handlers open dialogs or toggle Google sign-in, and the
 * isGoogle flag they share sets both the Google button's label and whether a tap signs in or out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class ModelChangePanelController : PanelController
{
    /// <summary>
    /// Both tables are read by the same index as changeTypeList, so each needs at least as many
    /// entries as that list or UpdateTab indexes past its end.
    /// </summary>
    public KeyValueGameObjectTable[] typeByActiveTab;
    public KeyValueGameObjectTable[] typeByActiveView;

    public GameObject objGoogleTab;

    public UILabel lblGoogleRegistButton;
    public UILabel lblGoogleText;
    public UILabel lblButtounText;
    public UILabel lblTitleText;

    public GameObject[] objCreateMode;
    public GameObject[] objLoginMode;

    public UILabel[] lblIdTab;
    public UILabel[] lblGoogleTab;
    public UILabel lblHowToUse;
    public UILabel lblModelChangeId;
    public UILabel[] lblContent;
    public UILabel lblDone;
    public UILabel lblNoRegistrationAccountId;
    public UILabel lblCheckAccountId;

    /// <summary>
    /// The order here fixes which tab and view index belongs to each type: index 0 is model code
    /// and index 1 is Google.
    /// </summary>
    List<APP_DEFINE.MODEL_CODE.CHANGE_TYPE> changeTypeList = new List<APP_DEFINE.MODEL_CODE.CHANGE_TYPE>()
	{
        APP_DEFINE.MODEL_CODE.CHANGE_TYPE.MODEL_CODE,
		APP_DEFINE.MODEL_CODE.CHANGE_TYPE.GOOGLE
	};

    bool isGoogle;

    /// <summary>
    /// Font size passed with the manual dialog's message in OnManual.
    /// </summary>
    const int fontSize = 23;

    protected override void ViewActionPrep()
    {
        for (var i = 0; i < lblIdTab.Length; ++i) { UtilComponent.SetLabel(lblIdTab[i], MST_MESSAGE.MODEL_CHANGE.ID_MODEL_CHANGE); }
        for (var i = 0; i < lblGoogleTab.Length; ++i) { UtilComponent.SetLabel(lblGoogleTab[i], MST_MESSAGE.MODEL_CHANGE.GOOGLE_MODEL_CHANGE); }
        for (var i = 0; i < lblContent.Length; ++i) { UtilComponent.SetLabel(lblContent[i], MST_MESSAGE.MODEL_CHANGE.CONTENT); }
        UtilComponent.SetLabel(lblHowToUse, MST_MESSAGE.MODEL_CHANGE.HOW_TO_USE);
        UtilComponent.SetLabel(lblModelChangeId, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_ID);
        UtilComponent.SetLabel(lblDone, MST_MESSAGE.MODEL_CHANGE.TAKE_OVER);
        UtilComponent.SetLabel(lblNoRegistrationAccountId, MST_MESSAGE.MODEL_CHANGE.NO_REGISTRATION_ACCOUNT_ID);
        UtilComponent.SetLabel(lblCheckAccountId, MST_MESSAGE.MODEL_CHANGE.CHECK_ACCOUNT_ID);
        // ViewPreped is not called here but only after the response is handled, so the panel
        // finishes preparing once the server data has been applied.
        ApiGetCodeData();
    }

    void ApiGetCodeData()
    {
        IDictionary<object, object> options = new Dictionary<object,object>();
        // On error ApiErrorViewApper runs instead, and ApiSuccessGetCodeData, and with it
        // ViewPreped, is not reached from this call.
        ApiAccess access = new ApiAccess("user/modelchange/code/get", options, ApiSuccessGetCodeData, ApiErrorViewApper);
        AppMgrs.access.AccessSet(access);
    }

    void ApiSuccessGetCodeData(Access access, AppData resultData)
    {
        UtilComponent.SetLabel(lblTitleText, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_NEED_PW_ISSUE);
        // These defaults suit a user without an account id and are overwritten just below when one
        // exists.
        UtilComponent.SetLabel(lblButtounText, MST_MESSAGE.BUTTON.ENTRY);

        AppData action = resultData["action"];
        // A non-empty account id switches to login mode; this method only activates objects and
        // never deactivates the other mode's set.
        if (!string.IsNullOrEmpty(Cache.user.param.account_id))
        {
            UtilComponent.SetLabel(lblButtounText, MST_MESSAGE.MODEL_CHANGE.PW_RESET);
            UtilComponent.SetLabel(lblTitleText, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_NEED_ID_CHECK);
            foreach (var obj in objLoginMode)
            {
                UtilComponent.SetActive(obj, true);
            }
        }
        else
        {
            foreach (var obj in objCreateMode)
            {
                UtilComponent.SetActive(obj, true);
            }
        }

        // A missing google_flg hides the tab and counts as not linked. Any nonzero value counts as
        // linked, so 1 gives isGoogle true and the release label.
        if (!action.ContainsKey("google_flg"))
        {
            isGoogle = false;
            UtilComponent.SetActive(objGoogleTab, false);
        }
        else{
            UtilComponent.SetActive(objGoogleTab, true);
            isGoogle = (int)action["google_flg"] != 0;
        }
        UtilComponent.SetLabel(lblGoogleText, MST_MESSAGE.GOOGLE_PLAY_TEXT);
        if (isGoogle)
        {
            UtilComponent.SetLabel(lblGoogleRegistButton, MST_MESSAGE.MODEL_CHANGE.GOOGLE_CONNECT_RELEASE);
        }
        else
        {
            UtilComponent.SetLabel(lblGoogleRegistButton, MST_MESSAGE.MODEL_CHANGE.GOOGLE_CONNECT_ENTRY);
        }
        ViewPreped();
    }

    public void OnModelCodeTab()
    {
        UpdateTab(APP_DEFINE.MODEL_CODE.CHANGE_TYPE.MODEL_CODE);
    }

    public void OnGooglePlayTab()
    {
        UpdateTab(APP_DEFINE.MODEL_CODE.CHANGE_TYPE.GOOGLE);
    }

    void UpdateTab(APP_DEFINE.MODEL_CODE.CHANGE_TYPE targetType)
    {
        var componentIndex = 0;
        // The index advances with the list, so only the tab and view whose type equals targetType
        // are turned on and every other one is turned off.
        foreach (var visualizingType in changeTypeList)
        {
            var tabButton = typeByActiveTab[componentIndex].Value.GetComponent<ActiveCheckComponent>();
            var tabContents = typeByActiveView[componentIndex].Value;

            var isActive = visualizingType == targetType;
            tabButton.OnButton(isActive);
            UtilComponent.SetActive(tabContents, isActive);
            componentIndex++;
        }
    }

    public void OnManual()
    {
        DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).SetMessage(MST_MESSAGE.MODEL_CHANGE.DESCRIPTION, fontSize);
    }

    public void OnIssue()
    {
        // Same account-id check as the success handler: users with an id get the re-pass dialog,
        // others get the create dialog.
        if (!string.IsNullOrEmpty(Cache.user.param.account_id))
        {
            DialogManager.Show<ModelChangeRePassDialog>();
        }
        else
        {
            // On decide, the panel switches from create mode to login mode in place, with no new
            // server request.
            DialogManager.Show<ModelChangeController>().SetData(new object[] { APP_DEFINE.MODAL.MODEL_CHANGE_TYPE.CREATE }).SetDecideAction((object[] _) =>
            {
                UtilComponent.SetLabel(lblButtounText, MST_MESSAGE.MODEL_CHANGE.PW_RESET);
                UtilComponent.SetLabel(lblTitleText, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_NEED_ID_CHECK);
                foreach (var obj in objCreateMode)
                {
                    UtilComponent.SetActive(obj, false);
                }
                foreach (var obj in objLoginMode)
                {
                    UtilComponent.SetActive(obj, true);
                }
            });
        }
    }

    public void OnGoogleButton()
    {
        // A linked user is signed out; otherwise sign-in is followed by the login API call. Both
        // paths report back through GoogleLoginCheck.
        if (isGoogle)
        {
            GooglePlayGameService.GooglePlaySingOut(GoogleLoginCheck);
        }
        else
        {
            GooglePlayGameService.GooglePlaySingIn(() =>
            {
                GooglePlayGameService.ApiGpgsLogin(GoogleLoginCheck);
            });
        }
    }

    void GoogleLoginCheck(bool isLogin)
    {
        // The result replaces isGoogle, so the next tap on the Google button does the opposite
        // action.
        isGoogle = isLogin;
        if (isLogin)
        {
            UtilComponent.SetLabel(lblGoogleRegistButton, MST_MESSAGE.MODEL_CHANGE.GOOGLE_CONNECT_RELEASE);
        }
        else
        {
            UtilComponent.SetLabel(lblGoogleRegistButton, MST_MESSAGE.MODEL_CHANGE.GOOGLE_CONNECT_ENTRY);
        }
    }

    public void OnGoogleInherite()
    {
        // Unlike OnGoogleButton, this path does not update isGoogle or the button label.
        GooglePlayGameService.GooglePlaySingIn(GooglePlayGameService.ApiGpgsChangeCheck);
    }

    public void OnModelCheckPass()
    {
        DialogManager.Show<ModelChangeCheckPassDialog>();
    }
}
