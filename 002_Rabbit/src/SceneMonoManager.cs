/*
 * Central scene component that holds references to the page, modal, audio, network, header/footer
 * and other managers, registers itself with AppMgrs in Awake, and forwards page navigation calls
 * to AppMgrs.page. Memory cleanup is requested through flags that LateUpdate consumes, so several
 * requests in one frame collapse into one call each. Home, Menu and Escape key releases are polled
 * every Update and passed to virtual hooks for subclasses. On application pause, once the cache
 * and databases are ready, it saves user data and a timestamp and reschedules local notifications;
 * on resume it clears them and restarts stamina recovery with the time spent away.
 */
using System;
using UnityEngine;
using Rabbit.LocalNotification;


/// <summary>
/// シーンマネージャー規定クラス.
/// </summary>
public partial class SceneMonoManager : ContentsBehaviour
{
    /// <summary>
    /// ページマネージャー.
    /// </summary>
    public PageMonoManager pageMgr;

    /// <summary>
    /// 背景マネージャー.
    /// </summary>
    public BackGroundMonoManager bgMgr;

    /// <summary>
    /// アクセスマネージャー.
    /// </summary>
    public AccessMonoManager accessMgr;

    /// <summary>
    /// モーダルマネージャー.
    /// </summary>
    public ModalMonoManager modalMgr;

    /// <summary>
    /// システムモーダルマネージャー.
    /// </summary>
    public ModalMonoManager sysModalMgr;

    /// <summary>
    /// オーディオマネージャー.
    /// </summary>
    public AppAudioManager audioMgr;

    /// <summary>
    /// CRI.
    /// </summary>
    public AppCriAtom criAtom;
    
    /// <summary>
    /// CRI File.
    /// </summary>
    public CriFileManager criFileMgr;

    /// <summary>
    /// エラーマネージャー.
    /// </summary>
    public AppErrorMonoManager errorMgr;

    /// <summary>
    /// 支払いマネージャー.
    /// </summary>
    public PaidCoinManager purchaseMgr;

    /// <summary>
    /// 支払いマネージャー.(UnityIAP)
    /// </summary>
    UnityIAPManager _purchaseUnityIAPMgr = null;

    /// <summary>
    /// 支払いマネージャー.(UnityIAP)
    /// </summary>
    public UnityIAPManager purchaseUnityIAPMgr
    {
        get
        {
            if (null == _purchaseUnityIAPMgr)
            {
                // Looked up on the purchase manager's GameObject on first access; if no
                // UnityIAPManager is attached the field stays null and the lookup repeats on each
                // later access.
                _purchaseUnityIAPMgr = purchaseMgr.GetComponent<UnityIAPManager>();
            }
            return _purchaseUnityIAPMgr;
        }
    }

    /// <summary>
    /// フロントカメラの入力がロックされているか.
    /// </summary>
    public bool isInputLockFrontCamera
    {
        get
        {
            // A receiver mask of 0 is exactly what LockHeaderFooter(true) sets, so this reads true
            // while that lock is on.
            return this.frontCamera.eventReceiverMask == 0;
        }
    }

    /// <summary>
    /// 通信マネージャー.
    /// </summary>
    public ThreadMonoManager threadMgr;

    /// <summary>
    /// タッチマネージャー.
    /// </summary>
    public ScreenTouchManager touchMgr;

    /// <summary>
    /// キャッシュマネージャー.
    /// </summary>
    public CacheFileMonoManager cacheFileMgr;

    /// <summary>
    /// ヘッダー操作クラス.
    /// </summary>
    public HeaderController headerCtrl;

    /// <summary>
    /// フッター操作クラス.
    /// </summary>
    public FooterController footerCtrl;

    /// <summary>
    /// 前面カメラ.
    /// </summary>
    public UICamera frontCamera;

    /// <summary>
    /// ジェスチャー.
    /// </summary>
    public WelvoTo.Util.GestureCusom gestureCustom;

    /// <summary>
    /// ホーム.
    /// </summary>
    public FooterButtonComponent btnFooterHome;

    /// <summary>
    /// ループカウント.
    /// </summary>
    public static int loopCount = 0;



    /// <summary>
    /// メモリクリーンフラグ.
    /// </summary>
    bool memoryCleanCache;

    /// <summary>
    /// メモリクリーンフラグ.
    /// </summary>
    bool memoryUnloadUnusedAssets;

    /// <summary>
    /// メモリクリーンフラグ.
    /// </summary>
    bool memoryGCCollect;


    /// <summary>
    /// フロントカメラ:デフォルトのイベントレシーバーマスク.
    /// </summary>
    int defaultLayerMaskFrontCamera = -1;


    /// <summary>
    /// 初期化.
    /// </summary>
    public override void Awake()
    {
        //android, iphoneいずれにしても意時間後、ゲーム開った後メモリとディスクが利用できないケースが出て、ここでサーバーアップして必要なデータを全部削除して、ゲーム再度始まると問題解決できている。
        Caching.CleanCache();

        //アプリケーション.
        AppMgrs.SetSceneMonoManager(this);

        //システムモーダル.
        if (null == this.sysModalMgr)
        {
            // With no separate system modal manager assigned, both fields point at the same
            // instance; HideAllModal checks for this so that instance is hidden only once.
            this.sysModalMgr = this.modalMgr;
        }
    }

    /// <summary>
    /// スタート.
    /// </summary>
    private void Start()
    {
        //フレームレート
        Application.targetFrameRate = Util.GetHighSpecFrameRate();

        //開始ロジック
        this.StartAppAction();

        //フロントカメラ:デフォルトのイベントレシーバーマスク.
        if (null != this.frontCamera)
        {
            // Captured after StartAppAction so LockHeaderFooter(false) can restore it; until Start
            // runs, the stored default stays -1, which has every mask bit set.
            this.defaultLayerMaskFrontCamera = this.frontCamera.eventReceiverMask;
        }
    }

    /// <summary>
    /// 更新.
    /// </summary>
    public virtual void Update()
    {
        //プログラムコードのイベントコード.
        this.CheckEventCode();
    }

    /// <summary>
    /// 後更新.
    /// </summary>
    private void LateUpdate()
    {
        // Each flag is cleared before its action runs, so any number of requests in one frame
        // produce a single call here; the order is cache, then unused assets, then garbage
        // collection.
        if (this.memoryCleanCache is true)
        {
            this.memoryCleanCache = false;
            Caching.CleanCache();
        }

        if (this.memoryUnloadUnusedAssets is true)
        {
            this.memoryUnloadUnusedAssets = false;
            Resources.UnloadUnusedAssets();
        }

        if (this.memoryGCCollect is true)
        {
            this.memoryGCCollect = false;
            System.GC.Collect();
        }
    }

    /// <summary>
    /// 他のシーンの良いら利用データリセット.
    /// </summary>
    public virtual void ResetOtherSceneData() { }

    /// <summary>
    /// プログラム開始時実行可能なアクション.
    /// </summary>
    protected virtual void StartAppAction() {
        // アセット初期化プロセスへ移行.
        StartCoroutine(FileManager.Instance.InitCoroutine());
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void ScreenInit()
    {
        //ジェスチャー
        this.gestureCustom.Setting();
    }

    /// <summary>
    /// メモリリセット.
    /// </summary>
    public void MemoryReset()
    {
        // Only sets flags; the actual cleanup happens in the next LateUpdate.
        this.memoryCleanCache = true;
        this.memoryUnloadUnusedAssets = true;
        this.memoryGCCollect = true;
    }

    /// <summary>
    /// メモリリセット.
    /// </summary>
    public void MemoryCleanCache()
    {
        this.memoryCleanCache = true;
    }

    /// <summary>
    /// メモリリセット.
    /// </summary>
    public void MemoryUnloadUnusedAssets()
    {
        this.memoryUnloadUnusedAssets = true;
    }

    /// <summary>
    /// メモリリセット.
    /// </summary>
    public void MemoryGCCollect()
    {
        this.memoryGCCollect = true;
    }



    /// <summary>
    /// ページ遷移先指示.
    /// </summary>
    /// <param name="parameters">ページオプションを渡す想定のもの</param>
    public void Next(AppData parameters)
    {
        // Every Next, NextMulti and BackPanel overload forwards unchanged to AppMgrs.page, so
        // transition rules live there; fade defaults to true for page-level moves and false for
        // panel-only moves and BackPanel.
        AppMgrs.page.Next(parameters);
    }

    // <summary>
    /// ページ・モーダル遷移先指示.
    /// </summary>
    public void Next(APP_DEFINE.PAGE_ID pageId, string pageParameter, APP_DEFINE.PANEL_ID panelId, string panelParameter, bool fade = true)
    {
        AppMgrs.page.Next(pageId, pageParameter, panelId, panelParameter, fade);
    }

    /// <summary>
    /// ページ遷移先指示.
    /// </summary>
    /// <param name="pageOption">ページオプション</param>
    public void Next(PageDisplayOption pageOption, bool fade = true)
    {
        AppMgrs.page.Next(pageOption, fade);
    }

    /// <summary>
    /// ページ遷移先指示.
    /// 今のページはそのままで、パネルのみ表示する.
    /// </summary>
    /// <param name="panelOption">パネルオプション</param>
    public void Next(PanelDisplayOption panelOption, bool fade = false)
    {
        AppMgrs.page.Next(panelOption, fade);
    }

    /// <summary>
    /// ページ遷移先指示.
    /// </summary>
    /// <param name="pageOption">ページオプション</param>
    /// <param name="panelOption">パネルオプション</param>
    public void Next(PageDisplayOption pageOption, PanelDisplayOption panelOption, bool fade = true)
    {
        AppMgrs.page.Next(pageOption, panelOption, fade);
    }

    /// <summary>
    ///  ページ遷移先指示.
    ///  マルチ表示
    /// </summary>
    /// <param name="pageOption">ページオプション</param>
    /// <param name="panelOption">パネルオプション</param>
    public void NextMulti(PageDisplayOption pageOption, PanelDisplayOption[] panelOptions, bool fade = true)
    {
        AppMgrs.page.NextMulti(pageOption, panelOptions, fade);
    }

    /// <summary>
    /// ページ遷移先指示.
    /// </summary>
    /// <param name="pageOption">ページオプション</param>
    /// <param name="panelOption">パネルオプション</param>
    public void NextMulti(APP_DEFINE.PAGE_ID pageId, string pageParameter, System.Collections.Generic.Dictionary<APP_DEFINE.PANEL_ID, string> panelParameters, bool fade = true)
    {
        AppMgrs.page.NextMulti(pageId, pageParameter, panelParameters, fade);
    }

    /// <summary>
    /// パネル遷移戻す指示.
    /// </summary>
    /// <param name="pageOption">ページオプション</param>
    public void BackPanel(APP_DEFINE.PANEL_ID panelId = APP_DEFINE.PANEL_ID.NONE, bool fade = false)
    {
        AppMgrs.page.Back(panelId, fade);
    }

    /// <summary>
    /// ヘッダーとフッターの表示切り替え.
    /// </summary>
    /// <param name="activeHeader">ヘッダーフラグ.</param>
    /// <param name="activeFooter">フッターフラグ.</param>
    public void SwitchHeaderFooter(bool switchHeader = true, bool switchFooter = true)
    {
        // Each flag only chooses whether that bar is toggled; passing false leaves that bar as it
        // is.
        if (true == switchHeader) { this.headerCtrl.SwitchHeader(); }
        if (true == switchFooter) { this.footerCtrl.SwitchFooter(); }
    }

    /// <summary>
    /// ヘッダーとフッターを表示する.
    /// </summary>
    public void ApearHeaderFooter(bool activeHeader = true, bool activeFooter = true)
    {
        if (true == activeHeader) { this.headerCtrl.ActivateHeader(true); }
        if (true == activeFooter) { this.footerCtrl.ActivateHeader(true); }
    }

    /// <summary>
    /// ヘッダーとフッターを隠す.
    /// </summary>
    public void HideHeaderFooter(bool hideHeader = true, bool hideFooter = true)
    {
        if (true == hideHeader) { this.headerCtrl.ActivateHeader(false); }
        if (true == hideFooter) { this.footerCtrl.ActivateHeader(false); }
    }

    /// <summary>
    /// フルスクリーン切り替え.
    /// </summary>
    /// <param name="fullScreen">フルスクリーン.</param>
    public void SetFullScreen(bool fullScreen)
    {
        // Header and footer visibility are the inverse of fullScreen: true hides both, false shows
        // both.
        this.headerCtrl.ActivateHeader(!fullScreen);
        this.footerCtrl.ActivateFooter(!fullScreen);
    }

    /// <summary>
    /// ヘッダー・フッターのロックを行います
    /// </summary>
    /// <param name="isLock"></param>
    public void LockHeaderFooter(bool isLock)
    {
        if (null != this.frontCamera)
        {
            // Locking sets the mask to 0 so the front camera dispatches no events; unlocking
            // restores the mask captured in Start.
            this.frontCamera.eventReceiverMask = (true == isLock) ? 0 : this.defaultLayerMaskFrontCamera;
        }
    }

    /// <summary>
    /// モーダルを隠す.
    /// </summary>
    /// <param name="destroyAction">Destroy時の処理.</param>
    /// <param name="activeShadow">影を表示するかのフラグ.</param>
    /// <param name="isSystemModal">システムモーダルの場合はtrue、通常モーダルはfalseを指定する.</param>
    public void HideModal(bool isSystemModal = false, System.Action destroyAction = null, bool activeShadow = false)
    {
        //エラー処理中は機能しない.
        if (true == this.errorMgr.isProcess)
        {
            // While the error manager is processing, modals and dialogs are left untouched.
            return;
        }

        ModalMonoManager modalMonoManager = isSystemModal ? this.sysModalMgr : this.modalMgr;
        // A modal from the chosen manager takes precedence and the method returns after hiding it;
        // DialogManager is hidden only when that manager is missing or has no current modal.
        if (null != modalMonoManager && null != modalMonoManager.CurrentModal) { modalMonoManager.HideModal(destroyAction, activeShadow); return; }

        DialogManager.Hide();
    }


    /// <summary>
    /// モーダルを全部隠す.
    /// </summary>
    /// <param name="destroyAction">Destroy時の処理.</param>
    public void HideAllModal(System.Action destroyAction = null)
    {
        //エラー処理中は機能しない.
        if (true == this.errorMgr.isProcess)
        {
            return;
        }

        if (null != this.modalMgr) { this.modalMgr.HideModal(destroyAction); }
        // The system manager gets no destroy action; destroyAction goes only to the regular modal
        // manager.
        if (null != this.sysModalMgr && this.sysModalMgr != this.modalMgr) { this.sysModalMgr.HideModal(null); }
        // Dialogs are hidden after both modal managers.
        DialogManager.HideAll();
    }


    #region Program Code
    /// <summary>
    /// プログラム変数入力制御を確認・変換
    /// </summary>
    private void CheckEventCode()
    {
        // ホームボタンが入力されているかを確認
        if (Input.GetKeyUp(KeyCode.Home))
        {
            // GetKeyUp fires once, on the frame the key is released, so a held key triggers its
            // hook a single time.
            this.PushHomeKey();
        }

        // Androidのメニューボタンが入力されているかを確認
        if (Input.GetKeyUp(KeyCode.Menu))
        {
            this.PushMenuKey();
        }

        // Androidのバックボタンが入力されているかを確認
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // On Android the back button arrives as KeyCode.Escape.
            this.PushEscapeKey();
        }
    }

    /// <summary>
    /// ホームキー押下イベントを処理する.
    /// </summary>
    protected virtual void PushHomeKey() { }

    /// <summary>
    /// Menuキー押下イベントを処理する.
    /// </summary>
    protected virtual void PushMenuKey() { }

    /// <summary>
    /// Escapeキー押下イベントを処理する.
    /// </summary>
    protected virtual void PushEscapeKey() { }

    #endregion

    /// <summary>
    /// アプリ一時停止処理.
    /// </summary>
    /// <param name="pause">一時停止時falseを返します.</param>
    protected void OnApplicationPause(bool pause)
    {
        //アクセス中は処理しない
        if (AppMgrs.access.isProcess) return;

        //キャッシュ機能が無効なので終わり
        if (!Cache.isDbDownloadEnd) return;

        //IsEnableも確認するように変更
        if (!MasterSqlite.Instance.IsEnable && !UserSqlite.Instance.IsEnable) return;

        // Reached only when no access is in progress, the database download has finished and at
        // least one of the master or user SQLite stores is enabled; user data is handled before
        // notifications.
        UpdateUserData(pause);

        UpdateLocalNoticeData(pause);
    }

    /// <summary>
    /// Only the pause branch saves music break data and the md5 value; resume only reads back the
    /// stored pause time.
    /// </summary>
    private void UpdateUserData(bool isPause)
    {
        //ミュージックブレイクの情報は一時停止時とバックグラウンドから復帰時に情報を取得する
        if (isPause)
        {
            //ミュージックブレイクの情報を保存
            Cache.kvsUser.musicBreakData.Save();

            //md5ハッシュ値の保存
            Cache.kvsSystem.SaveMd5Value();
        }

        // The saved value is seconds from GetElapsedTime, and 0 is treated as nothing pending, so
        // a resume with no recorded pause skips restarting recovery.
        if (isPause) //アプリのポーズ時、その時点での時刻をキャッシングしておく
        {
            Cache.kvsLocal.LifeRecoveryTime = GetElapsedTime();
        }
        else //アプリのポーズ解除時、キャッシングしておいてた時点からの経過時刻を体力自然回復を再スタートする処理に渡す
        {
            if (Cache.kvsLocal.LifeRecoveryTime != 0)
            {
                int befor = Cache.kvsLocal.LifeRecoveryTime; //前回ポーズ時の時刻(ポーズ時点)
                int after = GetElapsedTime(); //次回ポーズ時の時刻(ポーズ解除点)

                // Example: paused at 700000000 and resumed at 700000300 gives 300 seconds passed
                // to RestartRecovery.
                int elapsedTimespan = after - befor; //その経過時間
                if (AppMgrs.scene.headerCtrl != null)
                {
                    // Skipped when there is no header controller, but the stored time is still
                    // reset below.
                    AppMgrs.scene.headerCtrl.userParamData.RestartRecovery(elapsedTimespan); //体力自然回復(タイマー)を再スタートする
                }
                // Clearing the stored time stops a later resume without a matching pause from
                // counting the same span again.
                Cache.kvsLocal.LifeRecoveryTime = 0;
            }
        }
    }

    /// <summary>
    /// 経過時間を取得する
    /// </summary>
    /// <returns></returns>
    private int GetElapsedTime()
    {
        // Counts whole seconds since 2000-01-01 (UTC) and returns the full count, so the
        // difference between two calls is the real span between them.
        System.DateTime dt1 = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
        System.DateTime dt2 = System.DateTime.Now;
        // Converting Now to UTC before subtracting keeps the count independent of the device's
        // time zone.
        dt2 = dt2.ToUniversalTime();
        System.TimeSpan ts = dt2 - dt1;
        // The cast drops fractional seconds.
        int tempSecounds = (int)ts.TotalSeconds;
        string tempString = tempSecounds.ToString();
        string cutString = tempString;
        int secounds = int.Parse(cutString);
        return secounds;
    }

    /// <summary>
    /// Called from OnApplicationPause; on resume every pending notification is removed, so only a
    /// pause leaves any scheduled.
    /// </summary>
    public void UpdateLocalNoticeData(bool isPause)
    {
        if (isPause)
        {
            //登録時に「今から〇〇秒後」で登録するので、前回登録してるものは必ず解除する必要がある
            Rabbit.LocalNotification.LocalNotificationManager.GetInstance().UnregisterAll();

            //プディング
            RegisterGuerrillaTimeTableLocalNotification();

            //体力(すべて回復)
            RegisterLifeMaxLocalNotification();

            //エール(最大ゲット)
            RegisterYellMaxLocalNotification();

            //もふもふ(また遊びに来てね)
            RegisterMofuVisitLocalNotification();

            //もふもふ(アルがあつまった)
            RegisterMofuDustLocalNotification();
        }
        else
        {
            Rabbit.LocalNotification.LocalNotificationManager.GetInstance().UnregisterAll();
        }
    }

    /// <summary>
    /// プディングローカル通知登録
    /// </summary>
    public void RegisterGuerrillaTimeTableLocalNotification()
    {
        //初回-PUSHを上げてもらって通知に切り替えたいようなことを言ってもらうため、PUSHに合わせる
        if (!Cache.kvsOption.GetBool(AppKvsOption.KEY.PUSH_FLG, false))
        {
            // When push is off, the pudding flag is overwritten with that false value, so the
            // check below returns; when push is on, the stored pudding flag decides.
            Cache.kvsOption.SetBool(AppKvsOption.KEY.NOTIFICATION_PUDDING_FLG, Cache.kvsOption.GetBool(AppKvsOption.KEY.PUSH_FLG, false), true);
        }
        if (!Cache.kvsOption.GetBool(AppKvsOption.KEY.NOTIFICATION_PUDDING_FLG, false))
        {
            return;
        }

        // Without the app's date and time set, no delay can be computed, so nothing is scheduled.
        if (!AppDateTime.isAppDateTimeSetted)
        {
            return;
        }
        // Nothing is scheduled unless the guerrilla check passes for the current app time.
        bool isGuerrilla = MST_CONFING.CheckGuerrillaFlg(AppDateTime.Now);
        if (isGuerrilla)
        {
            MstGuerrillaTimetableData storage = new MstGuerrillaTimetableData();
            if (!storage.IsNextGuerrillaSchedule()) //プディングが終わるタイミングで次のプディングが無い場合はそもそも登録しない
            {
                return;
            }

            // MinValue or a start time already past means there is no usable start, so no
            // notification is scheduled.
            DateTime time = storage.GetNextGuerrillaStartTime();

            //通知しない時刻なら、通知予約を行わない
            if (time == DateTime.MinValue || time < AppDateTime.Now)
            {
                return;
            }

            //次のプディング開始までの秒数
            int sec = (int)(time - AppDateTime.Now).TotalSeconds;
            {
                // Each notification type uses its own Android request code (1 here; 3, 4, 5 and 6
                // in the others), and the next guerrilla comment fills both text arguments of
                // Build.
                LocalNotificationData data = LocalNotificationData.Builder.Create()
                    .SetAndroidChannelName(MST_MESSAGE.NOTICE_TITLE_GUERRILLA)
                    .SetAndroidPriority(1)
                    .SetAndroidRequestCode(1)
                    .SetIOBadgeNumber(1)
                    .Build(sec, MST_MESSAGE.NOTICE_TITLE, storage.GetNextGuerrillaComment(), storage.GetNextGuerrillaComment());
                LocalNotificationManager.GetInstance().Register(data);
            }
        }
    }


    /// <summary>
    /// 体力最大のローカル通知登録
    /// </summary>
    public void RegisterLifeMaxLocalNotification()
    {
        // Returns before any option flags are touched when the user parameters are not active.
        if (!Cache.user.param.isActive) return;

        if (!Cache.kvsOption.GetBool(AppKvsOption.KEY.PUSH_FLG, false))
        {
            // Same push override as the pudding notification: push off forces the life flag to
            // false.
            Cache.kvsOption.SetBool(AppKvsOption.KEY.NOTIFICATION_LIFE_FLG, Cache.kvsOption.GetBool(AppKvsOption.KEY.PUSH_FLG, false), true);
        }
        if (!Cache.kvsOption.GetBool(AppKvsOption.KEY.NOTIFICATION_LIFE_FLG, false))
        {
            return;
        }

        if (!AppDateTime.isAppDateTimeSetted)
        {
            return;
        }

        // With a header controller present, currentHp is used; otherwise the stored hp value.
        int cur = (AppMgrs.scene.headerCtrl != null) ? Cache.user.param.currentHp : Cache.user.param.hp;

        // Nothing is scheduled when HP is already at or above the maximum.
        if (cur >= Cache.user.param.hpMax)
        {
            return;
        }
        //現在秒数を計算
        DateTime dt1 = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        DateTime dt2 = AppDateTime.Now.ToUniversalTime();
        long currentTime = (long)(dt2 - dt1).TotalSeconds;
        // Full-recovery time is now plus one recovery interval per missing point beyond the first,
        // plus lastRecoveryTime. Example: hpMax 10, cur 7, CURE_HP_SECOND 300, lastRecoveryTime
        // 120 gives now + 2*300 + 120 = now + 720 seconds.
        long cureMax = currentTime + ((Cache.user.param.hpMax - cur - 1) * MST_CONFING.CURE_HP_SECOND) + Cache.user.param.lastRecoveryTime;

        //エポック時刻(1970-01-01 00:00 UTC)からローカル時刻へ変換
        DateTime unixTime = dt1
            .AddSeconds(cureMax)
            .ToLocalTime();

        // Converting back to local time and subtracting AppDateTime.Now turns the epoch-seconds
        // target into a delay from now; in the example, about 720 seconds.
        int sec2 = (int)(unixTime - AppDateTime.Now).TotalSeconds;
        {
            LocalNotificationData data = LocalNotificationData.Builder.Create()
                .SetAndroidChannelName(MST_MESSAGE.NOTICE_TITLE_LIFE)
                .SetAndroidPriority(1)
                .SetAndroidRequestCode(3)
                .SetIOBadgeNumber(1)
                .Build(sec2, MST_MESSAGE.NOTICE_TITLE, MST_MESSAGE.NOTICE_TEXT_LIFE, MST_MESSAGE.NOTICE_TEXT_LIFE);
            LocalNotificationManager.GetInstance().Register(data);
        }
    }

    /// <summary>
    /// エール最大のローカル通知登録
    /// </summary>
    private void RegisterYellMaxLocalNotification()
    {
        if (!AppDateTime.isAppDateTimeSetted) return;
        // The yell date is checked before the option flags, so a missing or past date returns
        // without applying the push override.
        if (Cache.yellPointNotifyDate == System.DateTime.MinValue || Cache.yellPointNotifyDate < AppDateTime.Now)
        {
            return;
        }

        if (!Cache.kvsOption.GetBool(AppKvsOption.KEY.PUSH_FLG, false))
        {
            // Push off forces the yell flag to false, as in the other notifications.
            Cache.kvsOption.SetBool(AppKvsOption.KEY.NOTIFICATION_YELL_FLG, Cache.kvsOption.GetBool(AppKvsOption.KEY.PUSH_FLG, false), true);
        }
        if (!Cache.kvsOption.GetBool(AppKvsOption.KEY.NOTIFICATION_YELL_FLG, false))
        {
            return;
        }

        //登録時の秒数
        int sec = (int)(Cache.yellPointNotifyDate - AppDateTime.Now).TotalSeconds;
        {
            LocalNotificationData data = LocalNotificationData.Builder.Create()
                .SetAndroidChannelName(MST_MESSAGE.NOTICE_TITLE_YELL)
                .SetAndroidPriority(1)
                .SetAndroidRequestCode(4)
                .SetIOBadgeNumber(1)
                .Build(sec, MST_MESSAGE.NOTICE_TITLE, MST_MESSAGE.NOTICE_TEXT_YELL, MST_MESSAGE.NOTICE_TEXT_YELL);
            LocalNotificationManager.GetInstance().Register(data);
        }
    }

    /// <summary>
    /// もふもふんのまた遊びに来てネ！のローカル通知登録
    /// </summary>
    private void RegisterMofuVisitLocalNotification()
    {
        if (!AppDateTime.isAppDateTimeSetted) return;
        // The mofu notifications consult no option flags; they are gated only by a future date and
        // the hour check.
        if (Cache.mofuVisitNotifyDate == System.DateTime.MinValue || Cache.mofuVisitNotifyDate < AppDateTime.Now)
        {
            return;
        }

        int tmpHour;
        // The "%H" custom format yields the 24-hour hour without padding, e.g. 23 for 23:15; a
        // failed parse leaves 0.
        int.TryParse(Cache.mofuVisitNotifyDate.ToString("%H"), out tmpHour);

        // 通知対象外の時間ならば通知を行わない.
        if (!IsRegisterMofuGame(tmpHour)) return;

        //登録時の秒数
        int sec = (int)(Cache.mofuVisitNotifyDate - AppDateTime.Now).TotalSeconds;
        {
            LocalNotificationData data = LocalNotificationData.Builder.Create()
                .SetAndroidChannelName(MST_MESSAGE.NOTICE_TITLE_MOFU_VISIT)
                .SetAndroidPriority(1)
                .SetAndroidRequestCode(5)
                .SetIOBadgeNumber(1)
                .Build(sec, MST_MESSAGE.NOTICE_TITLE, MST_MESSAGE.NOTICE_TEXT_MOFU_VISIT, MST_MESSAGE.NOTICE_TEXT_MOFU_VISIT);
            LocalNotificationManager.GetInstance().Register(data);
        }
    }

    /// <summary>
    /// もふもふんのアル袋がいっぱいになってるヨ！のローカル通知登録
    /// </summary>
    private void RegisterMofuDustLocalNotification()
    {
        if (!AppDateTime.isAppDateTimeSetted) return;

        DateTime dt = Cache.kvsUser.MofuDustReachLimitDate;
        // MinValue or a past date means nothing is scheduled.
        if (dt == System.DateTime.MinValue || dt < AppDateTime.Now)
        {
            return;
        }

        int tmpHour;
        // Same hour extraction and night-window check as the visit notification.
        int.TryParse(dt.ToString("%H"), out tmpHour);

        // 通知対象外の時間ならば通知を行わない.
        if (!IsRegisterMofuGame(tmpHour)) return;

        //登録時の秒数
        int sec = (int)(dt - AppDateTime.Now).TotalSeconds;
        {
            LocalNotificationData data = LocalNotificationData.Builder.Create()
                .SetAndroidChannelName(MST_MESSAGE.NOTICE_TITLE_MOFU_DUST)
                .SetAndroidPriority(1)
                .SetAndroidRequestCode(6)
                .SetIOBadgeNumber(1)
                .Build(sec, MST_MESSAGE.NOTICE_TITLE, MST_MESSAGE.NOTICE_TEXT_MOFU_DUST, MST_MESSAGE.NOTICE_TEXT_MOFU_DUST);
            LocalNotificationManager.GetInstance().Register(data);
        }
    }

    /// <summary>
    /// Returns true when targetHour lies outside the start,end hour window in MOFU_EVENT_NIGHT_TIME
    /// and false inside it, both ends included.
    /// </summary>
    private static bool IsRegisterMofuGame(int targetHour)
    {
        string communityTime = MST_CONFING.MOFU_EVENT_NIGHT_TIME;
        if (string.IsNullOrEmpty(communityTime))
        {
            // A missing window setting blocks mofu notifications entirely rather than allowing
            // them.
            return false;
        }

        string[] tmpArray = communityTime.Split(',');
        // At least two comma-separated values are needed; entries after the second are ignored.
        if (tmpArray.Length <= 1)
        {
            return false;
        }

        int sTime;
        // An unparsable entry becomes 0 through TryParse.
        int.TryParse(tmpArray[0], out sTime);
        int eTime;
        int.TryParse(tmpArray[1], out eTime);

        // Example "1,5": hours 1 through 5 return false, and hour 6 returns true.
        if (sTime < eTime)
        {
            // 当日中
            if (sTime <= targetHour && targetHour <= eTime)
            {
                return false;
            }
        }
        else
        {
            // 当日から翌日
            if (sTime <= targetHour || targetHour <= eTime)
            {
                // A window that crosses midnight, e.g. "22,6", blocks 22-23 and 0-6, so hour 23
                // gives false and hour 12 gives true; equal start and end also land here and block
                // every hour.
                return false;
            }
        }
        return true;
    }
}
