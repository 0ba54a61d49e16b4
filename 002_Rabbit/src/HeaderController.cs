/*
 * Runs the header bar. While its Animator bool shows it, each frame refreshes stamina recovery,
 * the clock once a minute and the battery gauge. UpdateHeader applies a panel's display option to
 * visibility, back button, title and user data, and tints the top strip by the app clock's hour.
 * The user data view can be swapped for a prefab loaded by path and later restored to the one
 * captured in Awake. OnRankInfo toggles the rank popup through two scale tweens, and a finish
 * callback tracks whether the popup is open.
 */
using UnityEngine;
using WelvoTo.NGUI;
using System;

/// <summary>
/// ヘッダー全体の時間、アニメーション制御
/// </summary>
public class HeaderController : PrefabBehaviour
{
    public UserParamDataView userParamData;
    public UserParamDataView CurrecyData;
    public UILabel lblPanelName;
    public GameObject objPanelInfo;
    public GameObject objBackButton;
    public UISprite twShadow;
    public Animator tweenAnimator;
    public SelfAnchorUpdateComponent[] selfAnchorUpdate;
    public UISprite spTopHeader;

    private bool isViewNextInfo = false;         //ランク情報が開かれているか。Falseなら閉じている。
    public GameObject objNextExp;                 //次のランクまでの経験値　リザルト画面のキャラ一覧順序ウィンドウを参考に。
    public TweenScale twScaleFrame;                 //ランク情報のウィンドウ、タップリアクションの有無で変更するためComponent取得。TweenComponentを使用
    public TweenScale twScaleBack;
    public UserExpGauge userExpGauge; // 次のランクまでの残りポイントを出すためにExpGaugeにアクセスする
    public UILabel lblExpGauge;

    private UserParamDataView defaultUserParamView;



    private bool isInitialize;

    public string boolKeyActivate = "isHeader";

    private string currentUserParamViewPath = string.Empty;



    void Awake()
    {
        // Captures the inspector-assigned view before any swap, so SetDefaultUserParamView can
        // bring it back.
        defaultUserParamView = userParamData;
    }

    public void Update()
    {
        // A hidden header does no per-frame work.
        if (!IsDisplayed())
            return;

        UpdateLife();
        UpdateTime();
        UpdateBattery();
    }

    void UpdateLife()
    {
        // Once HP is full, there is no recovery timer to check.
        if (userParamData.hpMaxFlg)
            return;

        userParamData.CheckRecoveryTime();
    }

    void UpdateTime()
    {
        // For example, at 61 seconds the timer resets and the clock updates; until then the label
        // keeps the previous minute. UpdateHeader also sets the clock immediately.
        if (TimeMeasurement.instance.CheckTime("UpdateNowTime") >= 60f)
        {
            TimeMeasurement.instance.Reset("UpdateNowTime");
            SetCurrentTime();
        }
    }


    /// <summary>
    /// ローカルの現在時刻
    /// </summary>
    void SetCurrentTime()
    {
        userParamData.lblTime.SetLabel(DateTime.Now.ToShortTimeString());
    }

    public void UpdateHeader(PanelDisplayOption pnlOpt)
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        // Memo:初期化時に一回ズレることへの対応
        if (!isInitialize)
        {
            for (int i = 0; i < 2; i++)
            {
                //　アンカー調整
                AppMgrs.scene.headerCtrl.UpdateAnchor();
                AppMgrs.scene.footerCtrl.UpdateAnchor();
            }

            isInitialize = true;
        }

        // KeepHeaderAndFooter keeps the current visibility; otherwise the header is shown exactly
        // when HasHeader is set.
        if (!pnlOpt.KeepHeaderAndFooter)
        {
            // ヘッダーの表示制御
            tweenAnimator.SetBool(boolKeyActivate, pnlOpt.HasHeader);
        }

        UtilComponent.SetActive(CurrecyData.gameObject, pnlOpt.ActiveCurrecy);

        SetHeaderInfo(pnlOpt);

        // Kept headers refresh their data even when HasHeader is false.
        if (pnlOpt.HasHeader || pnlOpt.KeepHeaderAndFooter)
            UpdateHeader();

        if (AppDateTime.isAppDateTimeSetted)
        {
            // "%H" yields the 24-hour value from 0 to 23. Hours 6 through 17 pick blue, so 17:59
            // is blue and 18:00 is pink. Until the app clock is set, the strip keeps its current
            // sprite.
            var hour = int.Parse(AppDateTime.Now.ToString("%H"));

            // 6 ~ 17:59
            if (6 <= hour && hour < 17 + 1)
            {
                spTopHeader.SetSprite("header_part_blue");
            }
            else
            {
                spTopHeader.SetSprite("header_part_pink");
            }
        }
    }

    public void UpdateHeader()
    {
        // Both views are re-initialised from cached params even when hidden; images, clock and
        // gauge update only when the header is displayed.
        userParamData.Init(Cache.user.param);
        CurrecyData.Init(Cache.user.param);

        if (IsDisplayed())
        {
            userParamData.LoadPinsImage();

            SetCurrentTime();

            // 追加　バトルクエストに次のレベルまでの経験値が必要なことが判明したため追記
            UpdateExpGauge();
        }
    }


    /// <summary>
    /// ランクのゲージを更新とラベルの更新
    /// </summary>
    public void UpdateExpGauge()
    {
        // 次のランクまでの経験値を求める
        float rate = userExpGauge.GetNowRate();

        // ラベルにパーセント表示
        int dispRate = (int)(rate * 100);
        // The rate is truncated, not rounded: 0.456 gives 45, shown as "45%".
        lblExpGauge.SetLabel(string.Format("{0}%", dispRate));
    }

    /// <summary>
    /// バッテリーの状態を更新
    /// </summary>
    public void UpdateBattery()
    {
        // The reading is divided by 100 for the slider, so 75 becomes 0.75; the charge icon shows
        // when the plugged status is positive.
        var batteryStatus = BatteryManager.GetBatteryInfo() / 100f;
        userParamData.sldBattyerBody.SetSlider(batteryStatus);

        UtilComponent.SetActive(userParamData.batteryChargeIcon, BatteryManager.GetPluggedStatus() > 0);
    }

    bool IsDisplayed()
    {
        // A null animator counts as hidden.
        return tweenAnimator != null && tweenAnimator.GetBool(boolKeyActivate);
    }

    void SetHeaderInfo(PanelDisplayOption pnlOpt)
    {

        // Currency panels show panel info but hide the back button. Other panels show the back
        // button, with panel info following ActiveBackButton.
        if (pnlOpt.ActiveCurrecy)
        {
            AppMgrs.scene.headerCtrl.ActivateBackButton(true, false);
        }
        else
        {
            ActivateBackButton(pnlOpt.ActiveBackButton);
        }

        // Without HasTitle, the previous title stays on the label.
        if (pnlOpt.HasTitle)
        {
            lblPanelName.SetLabel(pnlOpt.Title);
        }
    }

    public void UpdateAnchor()
    {
        if (selfAnchorUpdate == null)
            return;

        foreach (SelfAnchorUpdateComponent anchorComponent in selfAnchorUpdate)
        {
            anchorComponent.UpdateAllAnchor();
        }
    }

    public void SwitchHeader()
    {
        if (tweenAnimator == null)
            return;

        bool isActive = tweenAnimator.GetBool(boolKeyActivate);
        ActivateHeader(!isActive);
    }

    public void ActivateHeader(bool isActive)
    {
        if (tweenAnimator == null)
            return;

        tweenAnimator.SetBool(boolKeyActivate, isActive);
    }

    public void ActivateBackButton(bool isPanelInfoActive, bool isBackActive = true)
    {
        UtilComponent.SetActive(objPanelInfo, isPanelInfoActive);

        UtilComponent.SetActive(objBackButton, isBackActive);
        // Showing the back button zeroes the shadow's alpha.
        if (isBackActive && twShadow != null)
        {
            twShadow.alpha = 0f;
        }
    }

    public void ChangeHeaderPanelName(string panelName)
    {
        lblPanelName.SetLabel(panelName);
    }

    public UserParamDataView LoadUserParamView(string path)
    {
        // The same path returns the already loaded view without reloading it.
        if (currentUserParamViewPath != path)
        {
            currentUserParamViewPath = path;

            // The default view is only hidden and kept for restoring, while any earlier loaded
            // view is destroyed.
            defaultUserParamView.SetActive(false);
            if (userParamData != defaultUserParamView)
                userParamData.DestroyObj();
            // Both rank-info scale tweens play in reverse before the swap.
            twScaleFrame.Play(false);
            twScaleBack.Play(false);

            userParamData = Load<UserParamDataView>(path, transform);
            userParamData.ViewWillApper();
        }

        return userParamData;
    }

    public void SetDefaultUserParamView()
    {
        // An empty path means the default view is already in use.
        if (string.IsNullOrEmpty(currentUserParamViewPath))
            return;

        currentUserParamViewPath = string.Empty;

        // The old view is held aside so the swap finishes before it is destroyed.
        var destroyTargetView = userParamData;

        userParamData = defaultUserParamView;
        userParamData.SetActive(true);

        destroyTargetView.DestroyObj();
    }

    public void OnBack()
    {
        if (IsProcess())
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);

        // Panels with HasBackAction handle back themselves; all others go back through the scene
        // manager.
        if (AppMgrs.scene.pageMgr.CurrentPanelOption.HasBackAction)
        {
            AppMgrs.scene.pageMgr.CurrentPanel.OnBack();
        }
        else
        {
            AppMgrs.scene.BackPanel();
        }
    }

    //ランク情報ボタンを開閉する処理　クリック判定はラベルにchildThatAcceptsEvents
    //ウィンドウ開閉のテロップはTweenComponentで。
    public void OnRankInfo()
    {

        // When closing, the next-rank content hides at once rather than after the tween.
        if (isViewNextInfo)
        {
            UtilComponent.SetActive(objNextExp, false);
        }


        // Runs when the back tween finishes and flips isViewNextInfo. When the popup is closed,
        // the tweens play forward, and on finish the flag turns true and the content appears. The
        // next tap plays them in reverse, and the flag turns false on finish.
        twScaleBack.SetOnFinished(() =>
        {
            if (isViewNextInfo == false)
            {

                //ここで次のランクまでの経験値を表示
                isViewNextInfo = true;


                UtilComponent.SetActive(objNextExp, true);
            }
            else
            {
                //閉じられます
                isViewNextInfo = false;
            }
        });

        // The tweens play forward while the popup is closed and in reverse while it is open.
        twScaleFrame.Play(!isViewNextInfo);
        twScaleBack.Play(!isViewNextInfo);
    }
}
