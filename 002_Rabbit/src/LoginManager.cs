/*
 * Drives the login handshake with the server: LoginStart stores the caller's callbacks, reads or
 * creates a device UUID and posts it to auth/login/index. The success handler either finishes the
 * login, asks whether to reset data when the server treats an existing UUID as new, or offers a
 * continue or new-start choice when the local signed-up flag is zero. A reset calls
 * user/reset/index and then logs in again. Status errors are retried, passed to the error callback
 * or shown as dialogs, while errorCount, newUuidFlg and isReStart carry state between these
 * asynchronous steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginManager : ContentsBehaviour
{
    private static LoginManager _instance;
    public static LoginManager instance
    {
        get
        {
            // Created lazily on first access by adding this component to a new GameObject named
            // loginManager.
            if (_instance == null)
            {
                _instance = new GameObject("loginManager").AddComponent<LoginManager>();
            }
            return LoginManager._instance;
        }
    }

    /// <summary>
    /// Becomes true only when the server reports a new user and that account is accepted without
    /// the model-change dialog.
    /// </summary>
    public Boolean IsNewUser { get; private set; }

    /// <summary>
    /// Set to 1 when GetUuid has to generate a UUID and sent to the server as new_uuid_flg; nothing
    /// here sets it back to 0.
    /// </summary>
    private int newUuidFlg = 0;
    /// <summary>
    /// Set by ApiUserReset so that the login following a reset skips the model-change dialog.
    /// </summary>
    private bool isReStart = false;
    float errorWaitTime = 1;
    /// <summary>
    /// Counts status errors since the last LoginStart; ApiStatusError gives up after the sixth one.
    /// </summary>
    private int errorCount = 0;

    private Action loginSuccess;
    private Action<bool> loginError;

    private bool isErrorThrough = true;
    private static System.Action<Access> elb;
    private string tmpuuid = string.Empty;

    //  ログイン開始処理
    public void LoginStart(Action loginSuccess, Action<bool> loginError, bool isErrorThrough = false)
    {
        // Reset on each login attempt so that errors from an earlier call do not count toward the
        // limit.
        errorCount = 0;
        this.loginSuccess = loginSuccess;
        this.loginError = loginError;

        this.isErrorThrough = isErrorThrough;

        var uuid = GetUuid();

        // A UUID equal to the literal default is rejected before any request is sent.
        if (uuid.Equals("default"))
        {
            throw new AppException(APP_DEFINE.ERROR.FE21104);
        }

        ApiLoginServer(uuid);
    }

    //  ユーザー情報の取得
    void ApiLoginServer(string uuid = "-1", string tw_auth = "-1", string fb_auth = "-1")
    {
        var param = new Dictionary<object, object>
            {
                {"singuped".ToString(), Cache.kvsLocal.singuped},
                {"uuid".ToString(), uuid},
                {"new_uuid_flg".ToString(), newUuidFlg},
            };

        // Kept so the success handler can persist exactly the UUID that was sent, which GetUuid
        // may have just generated.
        tmpuuid = uuid;

        var acc = new LoginAccess("auth/login/index", param, ApiSuccessLoginServer, ApiGiveupLogin, ApiStatusError)
                .IgnoreRebootResponse(true).To<LoginAccess>();

        // With error passthrough, access errors cancel the request here instead of going through
        // the default access error handling.
        if (isErrorThrough)
        {
            acc.AccessErrorAction = (_access) =>
            {
                _access.Cancel(true);
            };
        }

        acc.isErrorThrough = isErrorThrough;

        AppMgrs.access.AccessSet(acc);
    }

    //	ログイン成功時
    public void ApiSuccessLoginServer(ServerAccess access, AppData appData)
    {
        // A new_flg of 1 means the server treated this UUID as a new user.
        if ((Int32)appData["action"]["new_flg"] == 1)
        {
            // When newUuidFlg is still 0, meaning the UUID came from the keychain, and no reset
            // has run, the user chooses between resetting the user data and running this handler
            // again with the same response before opening the inquiry URL.
            if (newUuidFlg == 0 && !isReStart)
            {
                DialogManager.Show<ButtonStandardDialogController>()
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                    .SetMessage(MST_MESSAGE.TITLE.MODEL_CHANGE_MESSAGE)
                    .SetDecideButton(MST_MESSAGE.MODEL_CHANGE.NEW_START_BTN_TEXT, APP_DEFINE.SE_ID.DONE, _ => ApiUserReset())
                    .SetCancelButton(MESSAGE_DEFINE.MODEL_CHANGE.CONTAC_US_BTN_TEXT,APP_DEFINE.SE_ID.DONE,
                        args =>
                        {
                            ApiSuccessLoginServer(access, appData);
                            Application.OpenURL(MST_MESSAGE.USER_TERM.INQUIRY_ANDROID_URL);
                        });

                return;
            }

            // The UUID is stored only once the new account is accepted, and the signed-up flag is
            // set to 1 so the reinstall check below is skipped.
            PlayerPrefs.SetString("uuid", tmpuuid);
            Cache.kvsLocal.singuped = 1;

            IsNewUser = true;

            // Removes the temporary directory named after the hash of the hall slot resource
            // directory, if that directory exists.
            var hash = FileManager.Instance.ToHash(
            APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.HALL_SLOT], false);
            var tmpPath = APP_DEFINE.FILE.TEMP_PATH + hash;

            if (System.IO.Directory.Exists(tmpPath))
            {
                System.IO.Directory.Delete(tmpPath, true);
            }
        }

        Cache.user.SetUserTerms(appData["action"]);

        //	リインストールフラグが立っていたらモーダル表示
        if (Cache.kvsLocal.singuped == 0)
        {
            CreateReInstallModal();
            return;
        }

        if (appData["action"].ContainsKey("notify_yell_date"))
        {
            // The notify date is optional in the response and is cached only when present.
            Cache.yellPointNotifyDate = (DateTime)appData["action"]["notify_yell_date"];
        }

        SuccessCallback();
    }

    private void OnContinueStart(ModalDisplayOption opt)
    {
        AppMgrs.scene.cacheFileMgr.DeleteFile("db/local.db", true, () => //  再インストールフラグ除去のためにlocal.date削除
        {
            // Success is reported only inside the deletion callback, after the flag is set back to
            // 1.
            Cache.kvsLocal.singuped = 1;
            SuccessCallback();
        });
    }

    /// <summary>
    /// Shows itself again when the new-start confirmation is declined, so that path returns the
    /// user to the continue or new-start choice.
    /// </summary>
    private void CreateReInstallModal()
    {
        DialogManager.Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(MST_MESSAGE.TITLE.RE_INSTALL_MESSAGE)
                .SetDecideButton(MST_MESSAGE.MODEL_CHANGE.CONTINUE_START_BTN_TEXT, APP_DEFINE.SE_ID.DONE, _ => OnContinueStart(null))
                .SetCancelButton(MST_MESSAGE.MODEL_CHANGE.NEW_START_BTN_TEXT,APP_DEFINE.SE_ID.DONE,
                        args =>
                        {
                            DialogManager.Show<ButtonStandardDialogController>()
                            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                            .SetMessage(MST_MESSAGE.TITLE.RE_INSTALL_CHECK_MESSAGE)
                            .SetDecideButton(
                                MST_MESSAGE.BUTTON.YES,
                                APP_DEFINE.SE_ID.DONE,
                                _ =>
                                {
                                    // All three key-value stores are cleared before the server
                                    // reset, so the next login starts from empty local state.
                                    Cache.kvsUser.Reset();
                                    Cache.kvsLocal.Reset();
                                    Cache.kvsSystem.Reset();
                                    ApiUserReset();
                                })
                            .SetCancelButton(
                                MST_MESSAGE.BUTTON.NO,
                                APP_DEFINE.SE_ID.DONE,
                                _ => CreateReInstallModal());

                        });
    }

    //	失敗した時
    public void ApiStatusError(ServerAccess access, AppData appData)
    {
        // Example: errors one through five are handled below, while the sixth cancels the access
        // with true and returns without invoking the error callback.
        errorCount++;

        if (errorCount > 5)
        {
            access.Cancel(true);
            return;
        }

        else if (access.Response.Status.Equals(240))
        {
            // Status 240 cancels this access and repeats the login after errorWaitTime seconds,
            // reading the UUID again through GetUuid.
            access.Cancel(false);

            AppMgrs.scene.CallbackWaitForSeconds(() =>
            {
                ApiLoginServer(GetUuid());
            },
            errorWaitTime);
        }
        else if (isErrorThrough)
        {
            // With passthrough the access is cancelled and the caller's error callback receives
            // false.
            access.Cancel(false);

            ErrorCallback(false);
        }
        else
        {
            // ネットワークエラーダイアログ表示
            if (access.Response.IsRetry)
            {
                access.ShowRetryOrCancelDialog();
            }
            else
            {
                access.ShowCancelDialog();
            }
        }
    }

    public void ApiGiveupLogin(Access access)
    {
        // Called when the access gives up, and reports failure with isBan set to false.
        ErrorCallback(false);
    }

    #region ユーザー情報リセット
    void ApiUserReset()
    {
        // Sends an empty parameter set; on success the login is repeated with the current UUID.
        isReStart = true;

        var param = new Dictionary<object, object>
            {
            };

        var acc = new ApiAccess("user/reset/index", param, ApiSuccessUserReset);

        AppMgrs.access.AccessSet(acc);
    }

    private void ApiSuccessUserReset(ServerAccess access, AppData appData)
    {
        ApiLoginServer(GetUuid());
    }
    #endregion

    private void SuccessCallback()
    {
        // Both callbacks are optional, and a null one is skipped.
        if (loginSuccess != null)
            loginSuccess();
    }
    private void ErrorCallback(bool isBan)
    {
        if (loginError != null)
            loginError(isBan);
    }


    /// <summary>
    /// Returns the keychain UUID, or a freshly generated one when the keychain has none; in that
    /// case it also sets newUuidFlg so the server is told the UUID is new.
    /// </summary>
    private	string	GetUuid			()
    {
        string			uuid;

        uuid = KeyChainAccess.BindGetKeyChainUser("uuid");

        if (string.IsNullOrEmpty(uuid) || uuid == string.Empty)
        {
            uuid = GetNewUUID();
            this.newUuidFlg = 1;
        }

        return uuid;
    }

    /// <summary>
    /// Builds a UUID as the uppercase hex SHA-512 of the current time text, a new GUID and that
    /// GUID's characters reversed, giving 128 characters; any exception yields an empty string
    /// instead.
    /// </summary>
    private	string	GetNewUUID		()
    {
        AppDebug.Log("GetNewUUID");
        DateTime		now;

        now = new DateTime();
        now = DateTime.Now;
        string	strToday	= now.ToString("yyyy-MM-dd hh:mm:ss.fff");
        Guid	guid		= Guid.NewGuid();
        string	guidString	= guid.ToString();
        string	strNow		= strToday + ":" + guidString;
        char[]	temp		= guidString.ToCharArray();

        Array.Reverse(temp);

        string	fut  = new string(temp);

        try
        {
            var	buffer		= System.Text.Encoding.UTF8.GetBytes(strNow + fut);

            var	hashAlgo	= System.Security.Cryptography.SHA512.Create();
            var	hash		= hashAlgo.ComputeHash(buffer);

            var	builder		= new System.Text.StringBuilder();
            foreach(var b in hash)
            {
                builder.Append(b.ToString("X2"));
            }

            return	builder.ToString();
        }
        catch
        {
            return	string.Empty;
        }
    }
}
