/*
 * Collects the player's name during the tutorial and registers it with the server, then runs
 * decideAction and closes. On success it either finishes at once or, on the tutorial's first step,
 * first sends a step-advance request and finishes in that callback. The Android back button
 * submits instead of closing, so back does not dismiss the dialog without a name.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアル ユーザー名入力ダイアログ
/// </summary>
public class TutorialNameInputDialogController : BaseDialogController
{
    /* --インスペクタ参照用-- */
    /// <summary>ユーザー名入力フィールド</summary>
    public UIInput inputUserName;

    /// <summary>ユーザーの最初の名前表記</summary>
    public UILabel lblUserFirstName;

    /// <summary>ユーザーの最初の名前の例</summary>
    public UILabel lblUserLastNameEx;

    /// <summary>「確定」ボタン</summary>
    public UILabel lblDone;

    /// <summary>
    /// プレハブパス
    /// </summary>
    public override string Path { get { return "Prefabs/Dialog/Tutorial/TutorialNameInputDialog"; } }

    /// <summary>
    /// 画面の表示前処理
    /// </summary>
    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(this.lblTitle, MST_MESSAGE.TUTORIAL.NAME_INPUT_TITLE);
        UtilComponent.SetLabel(this.lblMessage, MST_MESSAGE.TUTORIAL.NAME_INPUT_NOTE);
        UtilComponent.SetLabel(this.lblUserFirstName, MST_MESSAGE.TUTORIAL.USER_FIRST_NAME);
        UtilComponent.SetLabel(this.lblUserLastNameEx, MST_MESSAGE.TUTORIAL.USER_LAST_NAME_EXSAMPLE);

        UtilComponent.SetLabel(this.lblDone, MESSAGE_DEFINE.BUTTON.DONE);

        // The labels are set before the base preparation runs.
        base.ViewActionPrep();
    }


    /// <summary>
    /// 決定ボタン処理：
    /// </summary>
    public override void OnDecideButton()
    {
        // Ignores presses whenever IsShowing is false.
        if (IsShowing == false)
        {
            return;
        }

        // Only an empty string is rejected; the warning opens as a separate message dialog and
        // this one stays open.
        if (this.inputUserName.value.Length == 0)
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
            DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.TUTORIAL.NO_NAME_INPUT_WARNING);
            return;
        }

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The same entered text is sent under both keys.
        IDictionary<object, object> param = new Dictionary<object, object>
        {
            {"user_name", this.inputUserName.value},
            {"story_name", this.inputUserName.value}
        };

        ApiAccess access = new ApiAccess("tutorial/name/index", param, this.ApiSuccessSetName);
        AppMgrs.access.AccessSet(access);
    }


    /// <summary>
    /// ユーザー名登録成功時
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessSetName(Access access, AppData resultData)
    {
        // Puts the cached nickname back into the input field after the server accepts the name.
        UtilComponent.SetInput(this.inputUserName, Cache.user.param.nickname);

        // On the first tutorial step, closing waits for a second request that advances the step,
        // sent with the cached current step ID.
        if (Cache.user.param.tutorialData.isFirstStep)
        {
            IDictionary<object, object> param = new Dictionary<object, object>
            {
                {"step_id", Cache.user.param.tutorialStep},
            };

            // The access parameter is reused for the new request.
            access = new ApiAccess("tutorial/update/index", param, this.ApiSuccessAdvanceTutorialStep);
            AppMgrs.access.AccessSet(access);
        }
        else
        {
            if (this.decideAction != null)
            {
                this.decideAction();
            }

            this.Hide();
        }
    }


    /// <summary>
    /// チュートリアルステップ進行成功時
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessAdvanceTutorialStep(Access access, AppData resultData)
    {
        if (this.decideAction != null)
        {
            this.decideAction();
        }

        this.Hide();
    }


    /// <summary>
    /// Androidバックボタン処理
    /// </summary>
    public override void OnAndroidBackButton()
    {
        this.OnDecideButton();
    }
}
