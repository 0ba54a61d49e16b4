/*
 * Base class for a single download. Execute first tries the in-memory cache or a cached local
 * file, and only otherwise starts a WWW request whose URL carries a time stamp. The caller then
 * polls IsDoing each frame. IsDoing detects time-outs and completion, and starts RecieveCoroutine,
 * which validates the bytes, decrypts them if needed, stores the result and can write the raw
 * bytes to local storage. End runs exactly one outcome (OnSuccess, the error action or
 * cancellation) and then clears the result. Errors lead to a retry/cancel dialog whose wait times
 * are taken from a list indexed by the attempt count.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Generic;

//@info:接続状態
/// <summary>
/// アクセス処理の親クラス
/// 各簡易アクセス処理はアクセサで継承して作成する
/// </summary>
public abstract class Access {

    //StopWatch
    private float startTime = 0;
    /// <summary>
    /// Measured from the startTime set in Execute just before the request is created, so it is only
    /// meaningful after Execute has reached the network path.
    /// </summary>
    private float ExecutionTime { get { return Time.realtimeSinceStartup - startTime; } }

    //通信時間オーバー
    protected float timeOut = 0f;
    /// <summary>
    /// A timeOut of 0 disables the check entirely. For example, with timeOut 10 and 12 seconds
    /// elapsed, this returns true.
    /// </summary>
    public bool IsTimeOut { get { return timeOut != 0f && ExecutionTime > timeOut; } }

    //保存
    protected string serverPath;
    protected string localPath;
    public string FileName { get; protected set; }
    public bool IsMemoryCache { protected get; set; }
    /// <summary>
    /// isCache enables both the local-file lookup in ExistsInLocal and the file write after a
    /// successful download. isDeleteCache forces the lookup to report a miss.
    /// </summary>
    protected bool isCache = false;
    protected bool isDeleteCache = false;
    protected bool isAccessEnd = false;
    /// <summary>
    /// Set through SetLocal; true means the result came from memory or a local file rather than the
    /// network.
    /// </summary>
    protected bool IsLocal { get; private set; }
    public bool IsReading { get; protected set; }

    //try処理
    private int tryCount = 0;

    // 成功不成功時の行動
    public Action<Access> AccessErrorAction { get; set; }
    /// <summary>
    /// Invoked by Cancel when its quit flag is true; the second constructor sets it at creation.
    /// </summary>
    public Action<Access> AccessQuitAction { get; set; }
    private string errorMessage = "";

    //リトライ
    protected bool rebootOnError = false;
    protected float rebootWaitTime = 0f;

    //ステータス
    public Status AccessStatus { get; private set; }
    public enum Status {
        Standby,    //待機中
        Ready,      //準備完了
        Executing,  //処理中
        Recieving,  //受信中
        Cancel,     //キャンセル
        Errror,     //エラー
        Success,    //成功
    }
    /// <summary>
    /// Separate from AccessStatus: End decides between success and failure solely by whether this
    /// equals Success.
    /// </summary>
    public ResultStatus AccessResultStatus { get; protected set; }
    public enum ResultStatus
    {
        None,       //なにもしていない  
        Success,    //処理成功 

        SystemError,//これ以外になんかエラー出たら
        TimeOut,    //時間制限に達した
        WWWError,   //ネットワークエラー
        Invalid,    //不正な値
    }
    public APP_DEFINE.ACCESS.LOADER_TYPE LoaderType { get; set; }

    //暗号化対応
    public APP_DEFINE.FILE.CODE_TYPE cryptoType = APP_DEFINE.FILE.CODE_TYPE.NONE;

    //WWW
    private WWW www = null;

    //Result
    private byte[] result = null;
    /// <summary>
    /// End calls Reset, which sets the result back to null, so subclasses must consume the result
    /// in OnSuccess or RecieveEndCoroutine rather than afterwards.
    /// </summary>
    protected byte[] Result { get { return result; } }

    //通信保留設定
    //trueならすぐに通信を開始する
    //falseならPrepareが呼ばれるまで通信を開始しない
    public bool LoadNow { get; set; }

    //ダウンロードのみを行う（メモリにキャッシュしない）
    public bool IsDownloadOnly { get; set; }

    //メッセージ
    protected string message = "";

    /// <summary>
    /// Puts every instance into Standby with no time-out, no cache, no decryption and immediate
    /// loading; subclasses adjust these fields after this constructor runs.
    /// </summary>
    protected Access()
    {
        AccessStatus = Status.Standby;
        tryCount = 0;
        timeOut = 0;

        rebootWaitTime = 0;

        localPath = String.Empty;
        IsMemoryCache = false;

        isDeleteCache = false;
        AccessQuitAction = null;
        AccessErrorAction = null;

        cryptoType = APP_DEFINE.FILE.CODE_TYPE.NONE;

        IsLocal = false;

        IsDownloadOnly = false;
        LoadNow = true;
    }

    /// <summary>
    /// Chains to the default constructor first, so all defaults are applied before the quit
    /// callback is stored.
    /// </summary>
    protected Access(Action<Access> quitAction): this()
    {
        AccessQuitAction = quitAction;
    }

    #region Accessor

    /// <summary>
    /// サーバー上のパスを返す
    /// </summary>
    protected virtual string GetServerUrl()
    {
        // Joins serverPath and FileName with Path.Combine; subclasses may override this to build a
        // different address.
        return Path.Combine(serverPath, FileName);
    }

    //トークン
    private string token = "";
    /// <summary>
    /// Fetches the token only on the first call and keeps it; later calls reuse it unless the
    /// fetched value was null or empty, in which case it is fetched again.
    /// </summary>
    protected string GetToken()
    {
        if (!string.IsNullOrEmpty(token))
        {
            return token; //取り出し
        }

        token = Util.GetTokenToken();
        return token; //取り出し
    }

    #endregion

    #region Result Controller

    /// <summary>
    /// 結果の保存
    /// </summary>
    /// <param name="result">The result.</param>
    protected void SetResult(byte[] result)
    {
        // Null clears the result and never touches the cache. A non-null result is also registered
        // in the shared preload cache under FileName when IsMemoryCache is set, which is where
        // ReadFromCache later finds it.
        this.result = result;
        if (result == null) return;
        if (IsMemoryCache)
        {
            Cache.AddPreLoadResourse(FileName, result);
        }
    }

    /// <summary>
    /// データ設定アクションの実行
    /// </summary>
    /// <param name="bytes">Bytes</param>
    /// <param name="setAction">Set action.</param>
    private void ExecuteSetAction(byte[] bytes, System.Action<byte[]> setAction, bool isUseThread = false)
    {
        //ただのダウンロードの場合はメモリにキャッシュしないので、ここでreturnを返す
        if (IsDownloadOnly && !IsMemoryCache)
        {
            // Download-only mode without a memory cache hands over the bytes exactly as received,
            // skipping decryption.
            setAction.Invoke(bytes);
            return;
        }

        switch (this.cryptoType)
        {
            case APP_DEFINE.FILE.CODE_TYPE.AES:
                byte[] decryptBytes = null;
                // For AES, decryption runs as the work part of the request and setAction only
                // receives the decrypted bytes in the completion callback. Callers therefore
                // cannot assume setAction has run when this method returns.
                AppMgrs.thread.RequestWork(() => {
                    decryptBytes = UtilSecurity.DecryptionBytes(bytes, APP_CONFIG.SECURITY.RIJINDAEL_MANAGED);
                }, (ThreadMonoManager.Job job) => {
                    setAction.Invoke(decryptBytes);
                }, isUseThread);
                break;
            default:
                // Any other crypto type passes the bytes through synchronously.
                setAction.Invoke(bytes);
                break;
        }
        
    }

    //通信の進捗
    public float GetProgress()
    {
        // Reports 0 both before a request exists and once End has marked the access finished.
        if (www != null && !isAccessEnd)
        {
            return www.progress;
        }
        return 0f;
    }

    /// <summary>
    /// エラー時の対応
    /// </summary>
    /// <param name="resultStatus">Result status.</param>
    /// <param name="errorMessage">Error message.</param>
    protected void SetError(ResultStatus resultStatus, string errorMessage = "")
    {
        // Builds a message such as "[TimeOut]\tdata.bin\n12.5" from the status, the file name and
        // the detail text. It is kept for logging and stored on the instance.
        string message = string.Format("[{0}]\t{1}\n{2}", resultStatus, FileName, errorMessage);
        AppDebug.LogError(message, AppDebug.LogType.Async);

        this.errorMessage = message;
        AccessStatus = Status.Errror;
        AccessResultStatus = resultStatus;

        // Because the status is no longer Success, End routes this failure to the error action, or
        // to cancellation if the status is Cancel.
        End();
    }

    #endregion

    #region Scene Controller

    /// <summary>
    /// 通信準備開始の宣言
    /// </summary>
    public void Prepare()
    {
        // Only sets the status; nothing here starts a request, and Execute must still be called.
        AccessStatus = Status.Ready;
    }

    /// <summary>
    /// Access Start
    /// </summary>
    public void Execute()
    {
        isAccessEnd = false;
        AccessStatus = Status.Executing;

        // Counts every attempt, including retries launched from the retry dialog.
        // ShowRetryOrCancelDialog uses this count to pick the wait time.
        ++tryCount;

        //ローカルにあるかを確かめる（Read効率化）
        if ((ExistsInLocal() && ReadLocalFile()))
        {
            return;
        }

        // A hit in ExistsInLocal sets the status to Success through SetLocal. If ReadLocalFile
        // then fails, this puts the status back to Executing so that IsDoing keeps polling the
        // network request.
        AccessStatus = Status.Executing;

        startTime = Time.realtimeSinceStartup;

        //WWW発行URLの作成
        string url = CreateWWWUrl();

        //WWW作成
        this.www = CreateWWW(url);

        AppDebug.Log(string.Format("[AccessStart] {0}", this.www.url), AppDebug.LogType.Async);
    }

    /// <summary>
    /// 処理継続フラグ
    /// </summary>
    /// <returns>The doing.</returns>
    public bool IsDoing()
    {
        //通信中、通信直前ならtrue
        if (AccessStatus == Status.Standby || AccessStatus == Status.Recieving)
        {
            return true;
        }

        //リクエスト中だったら
        if (AccessStatus == Status.Executing)
        {
            if (IsTimeOut)
            {
                //アクセスにかかる時間が制限を超えたらタイムアウト
                SetError(ResultStatus.TimeOut, ExecutionTime.ToString());
                End();
                return false;
            }
            else
            {
                if (www == null) return false;

                //処理が終わってたら
                if (www.isDone)
                {
                    // Unity runs a started coroutine synchronously up to its first yield. The
                    // status check below therefore sees either Recieving, meaning still
                    // processing, or a status already changed by an error path.
                    AppMgrs.scene.StartCoroutine(RecieveCoroutine());

                    if (AccessStatus.Equals(Status.Recieving))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Runs once the WWW is done. It checks, in order, for forced maintenance, transport errors and
    /// validation, and only then stores the result.
    /// </summary>
    private IEnumerator RecieveCoroutine()
    {
        AccessStatus = Status.Recieving;
        LogAccessEnd(www);

        if (www.IsForceMaintenance())
        {
            //メンテナンスと判定
            ExecMaintenance(Encoding.UTF8.GetString(www.bytes));
            // The maintenance screen is requested first, using the response body read as UTF-8
            // text; the access is then ended as a WWW error.
            SetError(ResultStatus.WWWError);
            yield break;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            SetError(ResultStatus.WWWError, www.error);
            End();
            yield break;
        }

        if (!IsValid(www.bytes))
        {
            // エラー
            SetResult(null);
            // Clears any stale result before failing, so nothing invalid stays readable.
            SetError(ResultStatus.Invalid);
            End();
            yield break;
        }

        var wwwBytes = www.bytes;
        var done = false;
        // The callback may run later when AES decryption is queued; the done flag and the loop
        // below wait frames until the result has been set.
        ExecuteSetAction(wwwBytes, (bytes) => 
        {
            // 成功
            //復号されたデータ
            SetResult(bytes);
            done = true;
        }, false);

        while (!done)
        {
            yield return null;
        }

        if (isCache)
        {
            done = false;
            // Writes the bytes as downloaded, before decryption, so a later ReadLocalFile passes
            // them through ExecuteSetAction and decrypts them again.
            FileManager.Instance.WriteToFile(localPath, FileName, wwwBytes, false, true, () => { done = true; });
            while (!done)
            {
                yield return null;
            }
        }

        // Success is only declared after the optional file write has finished.
        yield return AppMgrs.scene.StartCoroutine(RecieveEndCoroutine());
    }

    /// <summary>
    /// 通信終了
    /// </summary>
    /// <returns>The end coroutine.</returns>
    protected virtual IEnumerator RecieveEndCoroutine()
    {
        // デフォルトでは受信完了で成功
        AccessStatus = Status.Success;
        AccessResultStatus = ResultStatus.Success;

        yield break;
    }

    /// <summary>
    /// 受け取ったデータを検証
    /// </summary>
    /// <returns><c>true</c>, if valid was ised, <c>false</c> otherwise.</returns>
    /// <param name="bytes">Bytes.</param>
    protected virtual bool IsValid(byte[] bytes)
    {
        // Subclasses override this to reject payloads. Both the network path and ReadLocalFile use
        // it, and a rejected local file falls back to a download.
        return true;
    }

    #endregion

    #region Cache

    /// <summary>
    /// キャッシュの存在
    /// </summary>
    /// <returns><c>true</c>, if cash was existsed, <c>false</c> otherwise.</returns>
    public virtual bool ExistsInLocal()
    {
        //キャッシュしないとき
        if (!isCache || isDeleteCache)
        {
            SetLocal(false);
            return false;
        }

        bool existsInCache = ReadFromCache();
        if (existsInCache || FileManager.Instance.HasLatestFile(localPath, FileName, false))
        {
            SetLocal(true);
            return true;
        }
        else
        {
            SetLocal(false);
            return false;
        }
    }

    private bool ReadLocalFile()
    {
        // A non-null result here comes from the memory-cache hit found in ExistsInLocal.
        if (result != null) return true;
        var bytes = FileManager.Instance.ReadFile(localPath, FileName);
        //ファイルが存在していなければ
        if (bytes == null)
        {
            SetLocal(false);
            return false;
        }

        //検証
        var isValid = IsValid(bytes);

        //異常があったら
        if (!isValid)
        {
            SetLocal(false);
            return false;
        }

        //画像を取り出すのにスレッド化しない
        var useThread = true;
        // Only ResourceAccess instances whose resource type is IMAGE disable threaded decryption;
        // every other access uses the thread.
        ResourceAccess resourceAccess = this as ResourceAccess;

        if (resourceAccess != null)
        {
            if (resourceAccess.resourceType.Equals(APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE))
            {
                useThread = false;
            }
        }

        AccessStatus = Access.Status.Recieving;
        ExecuteSetAction(bytes, (_bytes) => {
            SetResult(_bytes);
            SetLocal(true);

        }, useThread);
        // Returns true as soon as decryption is requested; SetResult and SetLocal may run later in
        // the callback.
        return true;
    }

    /// <summary>
    /// Only a true value changes the statuses. Passing false leaves AccessStatus and
    /// AccessResultStatus as they were.
    /// </summary>
    protected void SetLocal(bool isLocal)
    {
        IsLocal = isLocal;

        if (IsLocal)
        {
            AccessStatus = Status.Success;
            AccessResultStatus = ResultStatus.Success;
        }
    }

    #endregion

    #region Other Function

    /// <summary>
    /// 通信終了
    /// </summary>
    /// _____ IsDoing()内でのみ使用して下さい _____
    public void End()
    {
        // The request is released on every call, even when the guard below returns early.
        if (www != null)
        {
            www.Dispose();
            www = null;
        }

        // Makes repeated End calls harmless; SetError and several callers both call it.
        if (isAccessEnd)
        {
            return;
        }
        isAccessEnd = true;

        if (AccessResultStatus == ResultStatus.Success)
        {
            OnSuccess();
        }
        else
        {
            if (AccessStatus != Status.Cancel)
            {
                ExecuteErrorAction();
            }
            else
            {
                // Reached when the status is already Cancel; Cancel returns immediately on that
                // status.
                Cancel();
            }
        }

        // Always clears the result and asks for a garbage collection after the outcome handlers,
        // whatever the outcome.
        Reset();

    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    private void Reset()
    {
        SetResult(null);
        AppMgrs.scene.MemoryGCCollect();
    }

    /// <summary>
    /// キャンセル
    /// </summary>
    public void Cancel(bool quit = true)
    {
        // The status check makes a second cancellation return without ending the loader again or
        // calling the quit action twice.
        if (AccessStatus == Status.Cancel)
        {
            return;
        }

        AccessStatus = Status.Cancel;

        // Looks up the loader component that matches LoaderType and ends it only if it reports
        // being finished.
        var access = AppMgrs.access.GetAccessComponent(LoaderType);
        if (access.IsEnd())
        {
            access.EndAccess();
        }

        if (quit)
        {
            ExecuteQuitAction();
        }
    }

    /// <summary>
    /// データを T に型変換して返す
    /// </summary>
    /// <returns>The to.</returns>
    public T To<T>() where T : Access
    {
        // A plain cast, so asking for a type this instance is not will throw InvalidCastException.
        return (T)this;
    }

    //エラー時のメッセージ
    private string GetMessage()
    {
        // A message set by a subclass always takes precedence over the status-based choice.
        if (!string.IsNullOrEmpty(this.message))
        {
            return this.message;
        }

        var message = MESSAGE_DEFINE.ACCESS.SERVER_ERR_MESSAGE;

        // TimeOut gets the time-out text, the three failure statuses get the network-error text,
        // and None or Success keep the server-error default.
        switch(AccessResultStatus)
        {
            case ResultStatus.TimeOut:
                message = MESSAGE_DEFINE.ACCESS.NETWORK_TIMEOUT_MESSAGE;
                break;
            case ResultStatus.SystemError:
                // FALL THROUGH
            case ResultStatus.WWWError:
                // FALL THROUGH
            case ResultStatus.Invalid:
                message = MESSAGE_DEFINE.ACCESS.NETWORK_ERR_MESSAGE;
                break;
        }

        return message;
    }

    #endregion

    #region WWW

    /// <summary>
    /// create www url
    /// </summary>
    protected virtual string CreateWWWUrl()
    {
        // The time since DateTime.MinValue in seconds changes on every call, so each request URL,
        // retries included, carries a different t value.
        System.TimeSpan diff = System.DateTime.Now - System.DateTime.MinValue;
        //リクエストするURLにタイムスタンプを埋め込む
        var requestUrl = string.Format("{0}?t={1}", GetServerUrl(), diff.TotalSeconds);
        return requestUrl;
    }

    /// <summary>
    /// Create the WWW.
    /// </summary>
    /// <param name="url">URL.</param>
    protected virtual WWW CreateWWW(string url)
    {
        return new WWW(url);
    }

    #endregion

    #region BackgroundReader

    /// <summary>
    /// Backgrounds the read.
    /// </summary>
    public virtual void Read()
    {
        // Background reading only makes sense with a memory cache; without one this does nothing.
        if (!this.IsMemoryCache)
        {
            return;
        }

        //キャッシュに存在したらそれを返す
        if (ReadFromCache())
        {
            return;
        }

        this.IsReading = true;

        var bytes = FileManager.Instance.ReadFile(localPath, FileName);

        // When the file is absent IsReading is cleared and nothing is loaded.
        if (bytes == null)
        {
            this.IsReading = false;
            return;
        }

        // Decryption is requested with threading allowed, and IsReading stays true until the
        // callback stores the result.
        ExecuteSetAction(bytes, (_bytes) => {
            SetResult(_bytes);
            this.IsReading = false;
        }, true);
    }

    /// <summary>
    /// メモリキャッシュから読み込む
    /// </summary>
    protected virtual bool ReadFromCache()
    {
        //キャッシュには存在したら
        if (Cache.preLoadResourse.ContainsKey(FileName))
        {
            // Assigns the field directly instead of calling SetResult, so a cache hit is not added
            // to the cache again.
            result = Cache.preLoadResourse[FileName];
            return true;
        }

        return false;
    }

    #endregion

    #region EventHandler

    /// <summary>
    /// Call after connect complete.
    /// </summary>
    protected virtual void OnSuccess()
    {

    }

    #endregion

    #region error controller

    /// <summary>
    /// Executes the quit action.
    /// </summary>
    //@info:接続終了
    protected virtual void ExecuteQuitAction()
    {
        if (AccessQuitAction != null)
        {

            AccessQuitAction(this);
        }
    }

    /// <summary>
    /// エラー時に通信終了処理から呼ばれる
    /// </summary>
    protected virtual void ExecuteErrorAction()
    {
        // Without a custom handler the user decides through the retry/cancel dialog; a handler
        // takes full control instead.
        if (AccessErrorAction == null)
        {
            ShowRetryOrCancelDialog();
        }
        else
        {
            AccessErrorAction(this);
        }
    }

    // メンテナンス通知
    protected virtual void ExecMaintenance(string message)
    {
        var _displayOption = new TitlePageDisplayOption();
        var _displayOption2 = new MaintenancePanelDisplayOption(message);

        // Restarts the display with the title page and a maintenance panel carrying the server's
        // message.
        AppMgrs.app.RestartDisplayOption(_displayOption, _displayOption2);
    }

    #endregion

    #region Dialog

    /// <summary>
    /// [再試行][Cancel]ボタンを表示する
    /// </summary>
    public void ShowRetryOrCancelDialog()
    {
        // Example with three wait times: tries 1 to 3 wait list[0] to list[2], and a fourth try
        // goes straight to the cancel-only dialog.
        if (APP_DEFINE.ACCESS.RETRY_WAIT_TIME_LIST.Count < tryCount)
        {
            ShowCancelDialog();
            return;
        }

        var waitTime = APP_DEFINE.ACCESS.RETRY_WAIT_TIME_LIST[tryCount - 1]; //リトライウェイトをセット
        AppDebug.Log(string.Format("[AccessRetry] Waiting Time = {0}", waitTime));

        AppMgrs.scene.CallbackWaitForSeconds(() => {

            //リトライ&キャンセルのワンボタンになったら
            if (tryCount >= APP_DEFINE.ACCESS.RETRY_WAIT_TIME_LIST.Count)
            {
                ShowCancelDialog();
                return;
            }

            ShowRetryDialog();

        }, waitTime);
    }

    /// <summary>
    /// リトライボタンと
    /// キャンセルボタンを表示
    /// </summary>
    private void ShowRetryDialog()
    {
        DialogManager.Show<ButtonStandardDialogController>(true)
            .SetMessage(GetMessage())
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetDecideButton(MESSAGE_DEFINE.ACCESS.RETRY_BTN, APP_DEFINE.SE_ID.DONE, _ =>
            {
                // リトライ
                Execute();
            })
            .SetCancelButton(!rebootOnError ? MESSAGE_DEFINE.ACCESS.RESUME_BTN : MESSAGE_DEFINE.BUTTON.REBOOT, APP_DEFINE.SE_ID.CANCEL, _ =>
            {
                // rebootOnError switches the second button from resuming to restarting at the
                // splash screen.
                if(rebootOnError) AppMgrs.app.RebootToSplash();
                else Cancel();
            });
    }

    /// <summary>
    /// キャンセルボタンを表示
    /// </summary>
    public void ShowCancelDialog(Action quitAction = null)
    {
        DialogManager.Show<ButtonStandardDialogController>(true)
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
            .SetMessage(GetMessage())
            .SetDecideButton(MESSAGE_DEFINE.ACCESS.RESUME_BTN, APP_DEFINE.SE_ID.CANCEL, _ =>
            {
                // The supplied quitAction replaces AccessQuitAction only when the access did not
                // time out; Cancel(false) changes the status without calling the registered quit
                // action.
                if (!IsTimeOut && quitAction != null)
                {
                    // ステータス変更のみ
                    Cancel(false);
                    quitAction();
                }
                else
                {
                    Cancel();
                }
            });
    }

    #endregion

    #region BugLog
    /// <summary>
    /// アクセス終了時のログ
    /// </summary>
    private void LogAccessEnd(WWW www)
    {
        // Building the log text is skipped entirely when asynchronous logging is off.
        if (!AppDebug.IsLog(AppDebug.LogType.Async)) return;
        
        var message = new StringBuilder("[AcccessEnd] ");
        if (www == null)
        {
            message.Append("WWW is null.");
        }
        else
        {
            var headers = new StringBuilder();

            if (www.responseHeaders != null)
            {
                // Each response header becomes one "key : value" line of the log block.
                foreach (var kv in www.responseHeaders)
                {
                    headers.Append(string.Format("{0}\t\t\t: {1}\n", kv.Key, kv.Value));
                }
            }

            message.Append(string.Format("{0}\n[filename]{1}\n[time]\n{2}\n\n[header]\n{3}\n\n[error]\n{4}", www.url,
                    FileName, ExecutionTime, www.error, headers));
        }

        AppDebug.Log(message.ToString(), AppDebug.LogType.Async);
    }

    #endregion
}
