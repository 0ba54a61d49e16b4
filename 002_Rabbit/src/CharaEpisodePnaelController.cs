/*
 * Plays one character story episode as a chat, one scenario row at a time. ViewActionPrep shows
 * the character card and loads the scenario CSV into the scene-episode cache. The open animation
 * event then builds an EpisodeInfoManeger over those rows, and Update runs a state machine on its
 * sequenceState: WAIT, NEXT, PROCESSING, PROCES_AFTER, and TURNING_WAIT while a choice is open in
 * a TurningPointView. Each row becomes a balloon under tableMessageParent. When the rows run out,
 * the episode is reported as read to the server. Animator events and the isProcess counter
 * coordinate switching between the normal and full-view scroll views.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
///キャラクターエピソード再生画面
/// </summary>
public class CharaEpisodePnaelController : PanelController
{
    public UILabel lblEpisodeTitle;
    public TypewriterEffect inputMessage;
    public TweenScale twTap;
    public GameObject twTapShadow;
    public TypewriterEffect inputMessageFullView;
    public Transform trCharaCardImage;
    public UITable tableMessageParent;
    public TurningPointView turningPointView;
    public TurningPointView fullViewTurningPointView;
    public UIScrollView scrollView;
    public UIScrollView fullViewScrollView;
    public Animator anim;
    public TweenScale twFullTap;
    public GameObject twFullTapShadow;
    public UILabel lblTapText;
    public UILabel lblTapFullText;
    public TweenAlpha twFullViewShadow;
    public TweenAlpha twBackShadow;
    [SerializeField]
    UILabel lblFullView;
    [SerializeField]
    UILabel lblSend;
    public GameImageView fullViewBackGround;
    // 名前
    public UILabel lblCharaName;
    public Transform trBalloonParent;


    /// <summary>
    /// Stays null until the open animation finishes. Update returns early while it is null.
    /// </summary>
    protected EpisodeInfoManeger episodeInfoMgr;
    protected MstCharaEpisodeData charaEpisodeData;
    /// <summary>
    /// Set only after episodeInfoMgr exists, so Tap, OnFullView and Update can dereference the
    /// manager once they have checked this flag.
    /// </summary>
    protected bool showAnimationFlg;

    // キャラクターIDから 0以上は全てキャラクター
    protected const int HEROINE_ICON_ID = 0;

    // ヒロインの初回メッセージ制御フラグ
    bool firstHeroinMessageFlg;

    // シナリオのロード処理が終わったかどうか
    bool isLoadScenarioData = false;

    // フルビュー表示中かどうか
    protected bool isFullView;

    // スクロールビューのバウンディング
    Bounds scrollBounds;

    // バルーン表示情報リスト
    List<BalloonDataView> balloonList;

    // 時間計測
    // キー
    //     autoNext   : ヒロイン自動会話までの移行
    //     inputMsg   : ヒロインの自動会話を行った場合に、そのメッセージを反映させるまでの時間
    protected TimeMeasurement timeMeasurement = new TimeMeasurement();

    /// <summary>
    /// エピソード画面の表示オプション
    /// </summary>
    CharaEpisodePanelDisplayOption episodeDispOpt
    {
        get
        {
            // A plain cast: the display option handed to this panel must be a
            // CharaEpisodePanelDisplayOption, or every access here throws InvalidCastException.
            return (CharaEpisodePanelDisplayOption)panelDispOpt;
        }
    }


    public void OnBackGroundSetting()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        DialogManager.Show<ChatBackGroundSettingDialogController>(false)
            .SetDecideAction(_ =>
            {
                // Applies the newly chosen background right away, using the same setting switch
                // that runs after each view switch.
                this.LoadBackGroundImage();
            })
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);
    }

    //=================================================

    /// <summary>
    /// パネル毎のセットアップ
    /// </summary>

    protected override void ViewActionPrep()
    {
        // Both dimming shadows start hidden. TurningPointChaeck fades one of them in while a
        // choice is shown.
        UtilComponent.SetActive(twFullViewShadow, false);
        UtilComponent.SetActive(twBackShadow, false);
        UtilComponent.SetLabel(lblFullView, MST_MESSAGE.CHARA.FULL_VIEW);
        UtilComponent.SetLabel(lblSend, MST_MESSAGE.CHARA.SEND);
        UtilComponent.SetLabel(lblTapText, MST_MESSAGE.CHARA.SEND);

        SetCharaCard();

        // Loading is asynchronous. ResponseSuccessScenario fills the cache and calls ViewPreped,
        // and only then can SetEpisodeInfoManager read the rows.
        LoadScenarioData(episodeDispOpt.charaEpisodeData.sceneEpisodeId);
    }

    protected override void ViewActionWillDisappear()
    {
        // The close animation ends in AnimEventCloseEpisodeView, which finishes the disappear
        // step.
        anim.SetTrigger("closeEpisode");
    }

    /// <summary>
    /// 表示アニメーション終了後に呼ばれる
    /// </summary>
    protected virtual void AnimEventOpenEpisodeView()
    {

        // Relies on the scenario rows already being in Cache.mst, because the manager's
        // constructor reads row 1 from there.
        SetEpisodeInfoManager(this.episodeDispOpt.charaEpisodeData);

        showAnimationFlg = true;
    }

    /// <summary>
    /// 閉じるアニメーション終了後に呼ばれる
    /// </summary>
    public void AnimEventCloseEpisodeView()
    {
        ViewDidDisappear();
    }

    /// <summary>
    /// シナリオファイル読み込み
    /// </summary>
    public void LoadScenarioData(int sceneId, System.Action loadScenarioCb = null)
    {
        APP_DEFINE.FILE.RESOURCE_TYPE type = APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO_CHARA;

        string file = string.Format(APP_DEFINE.FILE.FORMAT_SCENARIO_CHARA_NAME, sceneId);

        // The success and error callbacks below handle the result. The Clear loader type is passed
        // to the access manager as given.
        ResourceAccess resourceAccess = new ResourceAccess(type, file, ResponseSuccessScenario, ResponseErrorScenario, false, false);
        AppMgrs.access.AccessSet(resourceAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
    }

    /// <summary>
    /// シナリオファイル読み込み完了
    /// </summary>
    void ResponseSuccessScenario(ResourceAccess access, byte[] data)
    {
        // The file is read as UTF-8 text before CSV parsing.
        var _data = Encoding.UTF8.GetString(data);
        AppDebug.Log("ResponseSuccessScenario: " + _data);

        // The cache holds one scenario at a time: it is created on first use and emptied before
        // each new load, so rows from an earlier episode never mix in.
        if (Cache.mst.sceneEpisode == null)
        {
            Cache.mst.sceneEpisode = new Dictionary<int, IDictionary<int, MstSceneEpisodeData>>();
        }
        else
        {
            Cache.mst.sceneEpisode.Clear();
        }

        MstSceneEpisodeData h = null;

        TreeData d = AdvUtil.ConvertCSVToTreeData(_data, false);
        // The parser returns an array node when the CSV has several rows and a single node
        // otherwise. Both shapes are stored row by row.
        if (d.IsArray == true)
        {
            foreach (TreeData e in d.GetArray())
            {
                h = new MstSceneEpisodeData(e);
                Cache.mst.CreateSceneEpisodeData(h);
            }
        }
        else
        {
            h = new MstSceneEpisodeData(d);
            Cache.mst.CreateSceneEpisodeData(h);
        }

        // Update will not leave WAIT until this is set.
        isLoadScenarioData = true;

        this.ViewPreped();
    }

    /// <summary>
    /// シナリオファイル読み込み失敗
    /// </summary>
    void ResponseErrorScenario(Access access)
    {
        // On failure the cache is emptied and the background loader is cancelled.
        // isLoadScenarioData stays false, so Update never advances.
        AppMgrs.access.Cancel(APP_DEFINE.ACCESS.LOADER_TYPE.BackGound);

        if (Cache.mst.sceneEpisode != null)
        {
            Cache.mst.sceneEpisode.Clear();
        }
    }

    /// <summary>
    /// キャラクターカード表示処理
    /// </summary>
    protected virtual void SetCharaCard()
    {
        CharaCardDataView cardDataView = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, trCharaCardImage, null);

        // An owned character is shown from user data; otherwise the master view data is used.
        if (this.episodeDispOpt.userCharaData != null)
        {
            cardDataView.InitUser(this.episodeDispOpt.userCharaData);
        }
        else
        {
            cardDataView.InitMaster(this.episodeDispOpt.viewCharaData);
        }
        cardDataView.ViewWillApper(null);
    }

    /// <summary>
    /// シーンエピソードのセットアップ処理
    /// </summary>
    protected virtual void SetEpisodeInfoManager(MstCharaEpisodeData charaEpisodeData)
    {
        this.charaEpisodeData = charaEpisodeData;
        this.episodeInfoMgr = new EpisodeInfoManeger(charaEpisodeData.sceneEpisodeId);
        this.episodeInfoMgr.viewCharaData = episodeDispOpt.viewCharaData;

        // Scans all episodes of the character's style for the one with this scene id. If several
        // match, the last one's title stays on the label.
        foreach (var mstCharaEpisode in Cache.mst.charaEpisode[this.episodeInfoMgr.viewCharaData.MCharaData.charaStyleId])
        {
            if (mstCharaEpisode.Value.sceneEpisodeId == charaEpisodeData.sceneEpisodeId)
            {
                int number = mstCharaEpisode.Value.episodeNo;
                string title = mstCharaEpisode.Value.title;
                // The label is the formatted episode number, a space, and the title.
                UtilComponent.SetLabel(lblEpisodeTitle, string.Format(MST_MESSAGE.STORY.THE_STORY_NO, number) + " " + title);
            }
        }

        UtilComponent.SetLabel(lblCharaName, this.episodeInfoMgr.viewCharaData.MCharaData.mstProfile.name);
        // Collects message balloons so AnimEventEndAnimation can resize their fonts when the view
        // switches.
        this.balloonList = new List<BalloonDataView>();
    }

    /// <summary>
    /// APIのキャラクターストーリーエピソードの既読取得
    /// </summary>
    protected virtual void ApiScenarioEpisodeResult()
    {
        // Sent once NextSequence finds no rows left, to record that this episode has been read.
        var param = new Dictionary<object, object>()
            {
                {"episode_id", charaEpisodeData.episodeId}
            };

        ApiAccess access = new ApiAccess("scenario/episode/result/index", param, ApiSuccessScenarioEpisodeResult, OnFailScenarioEpisodeResult);
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    void ApiSuccessScenarioEpisodeResult(Access access, AppData resultData)
    {
        // エピソードを読みました
        this.episodeInfoMgr.isEndEpisode = true;

        // APIでの返り値がキャラ個別ストーリー
        if (resultData["action"].ContainsKey("read_chara_style_id"))
        {
            // The response names a character style only when this read clears it; that id is then
            // dropped from the unread list.
            Cache.user.param.unreadCharaStyleIds.Remove((int)resultData["action"]["read_chara_style_id"]);
        }
        anim.SetTrigger("EpisodeEnd");
        // The end animation is told which view is showing, so it can play in either layout.
        anim.SetBool("isFullView", this.isFullView);
    }

    void OnFailScenarioEpisodeResult(Access access)
    {
        // Steps sequenceNo back by one and returns to NEXT, so the next Update calls NextSequence
        // again with the lowered number.
        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.NEXT;
        this.episodeInfoMgr.sequenceNo--;
    }

    /// <summary>
    /// フルビューボタンを押した処理
    /// </summary>
    public virtual void OnFullView()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // The sound plays even when the switch is refused: during another transition, before the
        // open animation ends, or while a choice is pending.
        if (this.isProcess || !this.showAnimationFlg) { return; }
        if (this.episodeInfoMgr.sequenceState == EpisodeInfoManeger.STATE.TURNING_WAIT) { return; }

        // Holds isProcess until AnimEventEndAnimation, which pauses Update for the whole
        // transition.
        ProcessIncrement();

        if (this.isFullView)
        {
            this.isFullView = false;
            // The target scroll view is activated here and the other is deactivated only when the
            // animation ends, so both are active during the transition.
            UtilComponent.SetActive(this.scrollView, true);
            this.anim.SetBool("isFullView", this.isFullView);
            this.trBalloonParent.parent = this.fullViewScrollView.transform;
        }
        else
        {
            this.isFullView = true;
            UtilComponent.SetActive(fullViewScrollView, true);
            this.anim.SetBool("isFullView", this.isFullView);
        }
    }

    /// <summary>
    /// (フロント)イベント:シーンアニメーションの表裏作成で表面になるとき
    /// </summary>
    public virtual void AnimEventSetFront()
    {
        // The header and footer follow the panel's display options whenever the animation turns
        // this side to the front.
        AppMgrs.scene.SwitchHeaderFooter(this.panelDispOpt.HasHeader, this.panelDispOpt.HasFooter);
    }

    /// <summary>
    /// (フロントパートの最後フレーム)アニメーション終了時のイベント
    /// </summary>
    public void AnimEventEndAnimation()
    {
        // Setting Transform.parent keeps the world position, so the local position is saved first
        // and restored under the new parent.
        Vector3 _position = trBalloonParent.localPosition;


        if (this.isFullView)
        {
            UtilComponent.SetActive(scrollView, false);
            this.trBalloonParent.parent = this.fullViewScrollView.transform;
            this.trBalloonParent.localPosition = _position;
            this.trBalloonParent.localRotation = Quaternion.Euler(Vector3.zero);

            for (int i = 0; i < balloonList.Count; i++)
            {
                // Full view uses the larger font layout for each collected balloon. The else
                // branch switches them back.
                this.balloonList[i].ReSizeFont(true);
            }
        }
        else
        {
            UtilComponent.SetActive(fullViewScrollView, false);
            this.trBalloonParent.parent = this.scrollView.transform;
            this.trBalloonParent.localPosition = _position;
            this.trBalloonParent.localRotation = Quaternion.Euler(Vector3.zero);


            for (int i = 0; i < balloonList.Count; i++)
            {
                this.balloonList[i].ReSizeFont(false);
            }
        }

        // Reloaded after every switch so the background matches the current setting.
        this.LoadBackGroundImage();

        if (this.isProcess)
        {
            ProcessDecrement();
        }

    }

    /// <summary>
    /// 位置を再適応
    /// </summary>
    public void ResetTablePosition()
    {
        tableMessageParent.Reposition();

        // Only the scroll view that is active and enabled is refreshed. If neither is, only the
        // table is repositioned.
        if (this.fullViewScrollView.isActiveAndEnabled)
        {
            fullViewScrollView.panel.Refresh();
            fullViewScrollView.ResetPivotPosition();
        }
        else if (this.scrollView.isActiveAndEnabled)
        {
            scrollView.panel.Refresh();
            scrollView.ResetPivotPosition();
        }
    }

    void LoadBackGroundImage()
    {
        var filename = string.Empty;
        int id;

        // Each setting resolves to an image id, and 0 means no background.
        switch (Cache.kvsUser.chatBackgroundSetting)
        {
            //デフォルト
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.DEFAULT:
                id = 0;
                break;

            //キャラクター所属を自動表示
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.AUTO:
                if (this.episodeDispOpt.userCharaData != null)
                {
                    // AUTO uses the character's team id, so a team id of 0 also hides the
                    // background.
                    id = this.episodeDispOpt.userCharaData.mstChara.teamId;
                }
                else
                {
                    id = this.episodeDispOpt.viewCharaData.MCharaData.teamId;
                }
                break;

            //I7
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.I7:
                id = 1;
                break;

            //トリガー
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.TRIGGER:
                id = 2;
                break;

            //レヴァーレ
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.REVALE:
                id = 3;
                break;

            //ZOOL
            case APP_DEFINE.RABBIT_CHAT_BACKGROUND.ZOOL:
                id = 9;
                break;

            default:
                id = 0;
                break;
        }

        // The image name comes from the episode background format and the id.
        if (id != 0)
        {
            filename = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_EPISODE_BG], id);
            this.fullViewBackGround.LoadImageName(filename);
            UtilComponent.SetActive(this.fullViewBackGround, true);
        }
        else
        {
            UtilComponent.SetActive(this.fullViewBackGround, false);
        }
    }

    /// <summary>
    /// キャラクターストーリー　タップ
    /// </summary>
    public void Tap()
    {
        // Taps count only in WAIT, after the open animation, before the episode is reported read,
        // and with no choice on screen.
        if (!this.showAnimationFlg) { return; }
        if (this.episodeInfoMgr.isEndEpisode) { return; }
        if (this.episodeInfoMgr.isTurningPointView) { return; }
        if (this.episodeInfoMgr.sequenceState != EpisodeInfoManeger.STATE.WAIT) { return; }

        // A non-zero icon id marks a character line. Those get the call sound, while the heroine's
        // own lines advance silently.
        if (this.episodeInfoMgr.currentMstSceneEpisode.charaIconId != 0)
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.EPISODE_CHARA_CALL);
        }

        // The actual work happens on the next Update, through NextSequence.
        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.NEXT;
    }

    public virtual void Update()
    {
        if (this.episodeInfoMgr == null) { return; }
        // Paused while a view switch holds the isProcess counter.
        if (this.isProcess) { return; }

        switch (this.episodeInfoMgr.sequenceState)
        {
            //---------------
            // 待機中
            case EpisodeInfoManeger.STATE.WAIT:
                if (!this.showAnimationFlg) { return; }
                if (!this.isLoadScenarioData) { return; }

                // Character lines advance on their own once the autoNext timer passes 1 second,
                // the same as a tap.
                if (this.episodeInfoMgr.currentMstSceneEpisode.charaIconId != 0)
                {
                    
                    // 「自動で進む」時間の計測
                    if (this.timeMeasurement.CheckTime("autoNext") > 1.0f)
                    {
                        // タブしたのと同じ動作
                        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.EPISODE_CHARA_CALL);
                        this.timeMeasurement.Reset("autoNext");
                        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.NEXT;
                    }
                }
                else
                {
                    // At the start the heroine's first line has no earlier step to fill the input
                    // box, so it is filled here once. The flag stops it from repeating each frame.
                    // {0} in the message is replaced by the player's story name.
                    if (this.episodeInfoMgr.sequenceNo == 1 && !this.firstHeroinMessageFlg)
                    {
                        this.firstHeroinMessageFlg = true;
                        this.inputMessage.myText = string.Format(this.episodeInfoMgr.currentMstSceneEpisode.message, Cache.user.param.storyName);
                        this.inputMessageFullView.myText = string.Format(this.episodeInfoMgr.currentMstSceneEpisode.message, Cache.user.param.storyName);
                        this.TweenActive();
                    }
                }
                break;

            //---------------
            // 選択肢による値取得待ち
            case EpisodeInfoManeger.STATE.TURNING_WAIT:
                break;

            //---------------
            // 処理開始
            case EpisodeInfoManeger.STATE.NEXT:
                // Stops the send button blinking and resets its scale, because the tween may have
                // stopped mid-pulse.
                TweenInactive();
                this.twTap.transform.localScale = Vector3.one;
                this.twFullTap.transform.localScale = Vector3.one;
                // Both timers restart, so the next auto-advance and input fill count from this
                // step.
                timeMeasurement.Reset("autoNext");
                timeMeasurement.Reset("inputMsg");

                NextSequence();
                break;

            //---------------
            // 処理中
            case EpisodeInfoManeger.STATE.PROCESSING:
                break;

            //---------------

            // 処理開始
            case EpisodeInfoManeger.STATE.PROCES_AFTER:

                // After the last row nothing is left to prepare. WAIT lets the next tap or
                // auto-advance reach NextSequence, which sends the read report.
                if (this.episodeInfoMgr.isEndSequence)
                {
                    this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.WAIT;
                    return;
                }

                // A 1 second pause before the next line is prepared. If it is a heroine line, its
                // text is placed in the input box and the send button blinks to invite a tap.
                if (timeMeasurement.CheckTime("inputMsg") > 1f)
                {
                    if (this.episodeInfoMgr.currentMstSceneEpisode.charaIconId == 0)
                    {
                        this.inputMessage.myText = string.Format(this.episodeInfoMgr.currentMstSceneEpisode.message, Cache.user.param.storyName);
                        this.inputMessageFullView.myText = string.Format(this.episodeInfoMgr.currentMstSceneEpisode.message, Cache.user.param.storyName);
                        this.TweenActive();
                        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.WAIT;
                    }
                    else
                    {
                        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.WAIT;
                    }
                }
                break;

            //---------------
            // フルビュー切り替え中
            case EpisodeInfoManeger.STATE.SWITCH_FULL:
                break;


            //---------------
            // SCEN終了
            case EpisodeInfoManeger.STATE.END:

                break;
        }

    }

    /// <summary>
    /// プレイヤー会話送信点滅
    /// </summary>
    void TweenActive()
    {
        // The blinking tap tweens run and the static shadows hide. TweenInactive reverses both.
        twTap.enabled = true;
        twFullTap.enabled = true;
        UtilComponent.SetActive(twTapShadow,false);
        UtilComponent.SetActive(twFullTapShadow,false);
    }

    /// <summary>
    /// プレイヤー会話送信点滅停止
    /// </summary>
    void TweenInactive()
    {
        twTap.enabled = false;
        twFullTap.enabled = false;
        UtilComponent.SetActive(twTapShadow,true);
        UtilComponent.SetActive(twFullTapShadow,true);
    }

    /// <summary>
    /// 次のシークエンス処理
    /// </summary>
    protected void NextSequence()
    {
        // PROCESSING guards against a second run while one is under way. It is set before any
        // work.
        if (this.episodeInfoMgr.sequenceState == EpisodeInfoManeger.STATE.PROCESSING) { return; }
        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.PROCESSING;
        // Reached when the previous step moved sequenceNo past the last row. The read report goes
        // out and the state becomes END. A failure later turns END back into NEXT.
        if (this.episodeInfoMgr.isEndSequence)
        {
            ApiScenarioEpisodeResult();
            this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.END;
            return;
        }

        // A row with a select type opens a choice instead of a balloon. TURNING_WAIT then holds
        // until the TurningPointView completes the step.
        TurningPointChaeck();
        if(this.episodeInfoMgr.sequenceState == EpisodeInfoManeger.STATE.TURNING_WAIT)
        {
            return;
        }

        CreateMessage();
        EndSequence();

    }

    /// <summary>
    /// ターニングポイントの有無をチェック
    /// </summary>
    void TurningPointChaeck()
    {
        // Rows without a select type have no choice.
        if (string.IsNullOrEmpty(this.episodeInfoMgr.currentMstSceneEpisode.selectType))
        {
            return;
        }

        AppDebug.Log("TurningPointChaeck" + this.episodeInfoMgr.sequenceState);

        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.TURNING_WAIT;

        if (this.isFullView)
        {
            // The callback runs once a choice is made. It records the player's balloon and fades
            // the shadow back out. Full view uses twBackShadow, the normal view twFullViewShadow.
            this.fullViewTurningPointView.Init(this.episodeInfoMgr, this.tableMessageParent, (BalloonDataView balloonData) =>
            {
                this.balloonList.Add(balloonData);
                this.twBackShadow.PlayReverse();
            });
            this.twBackShadow.PlayForward();
        }
        else
        {
            this.turningPointView.Init(this.episodeInfoMgr, this.tableMessageParent, (BalloonDataView balloonData) =>
            {
                this.balloonList.Add(balloonData);
                this.twFullViewShadow.PlayReverse();
            });
            this.twFullViewShadow.PlayForward();
        }
    }

    /// <summary>
    /// メッセージ作成
    /// </summary>
    protected virtual void CreateMessage()
    {
        string prefabPath = PREFAB_PATH.PARTS.CHARA.BALLOON_USER_DATA_VIEW;

        int stampId = episodeInfoMgr.currentMstSceneEpisode.stmpId;
        string message = episodeInfoMgr.currentMstSceneEpisode.message;
        int iconId = episodeInfoMgr.currentMstSceneEpisode.charaIconId;
        string iconFileName = episodeInfoMgr.currentMstSceneEpisode.iconFileName;

        // A row with neither text nor stamp adds nothing to the chat, but EndSequence still
        // advances past it.
        if (string.IsNullOrEmpty(message) && stampId == 0)
        {
            //メッセージ表示なし
            return;
        }

        // Any non-zero icon id is replaced by the viewed character's id, and the character balloon
        // prefab is used. 0 keeps the user balloon.
        if (iconId != 0)
        {
            prefabPath = PREFAB_PATH.PARTS.CHARA.BALLOON_CHARA_DATA_VIEW;
            iconId = this.episodeInfoMgr.viewCharaData.MCharaData.charaId;
        }

        BalloonDataView balloonData = PrefabBehaviour.Load<BalloonDataView>(
             prefabPath, tableMessageParent.transform, null);

        // Icon type 2 loads the icon by file name. Any other type loads the character icon, or the
        // heroine image when the id is 0.
        if (episodeInfoMgr.currentMstSceneEpisode.charaIconType != 2)
        {
            //通常アイコン
            if (iconId != 0)
            {
                balloonData.LoadIconImage(iconId, this.episodeInfoMgr.viewCharaData.IsSecret);
            }
            else
            {
                balloonData.LoadHeroineImage(iconId);
            }
        }
        else
        {
            //カード系アイコン
            balloonData.LoadIconImage(iconFileName);
        }

        // Only text balloons are added to balloonList, because only they are resized on a view
        // switch.
        if (stampId != 0)
        {
            balloonData.SetStamp(stampId);
        }
        else
        {
            balloonData.SetMessage(message, this.isFullView);
            balloonData.RunTweenAnimation();
            this.balloonList.Add(balloonData);
        }


        balloonData.ViewWillApper(null);
        // Lays out the new balloon and resets the pivot of whichever scroll view is showing.
        tableMessageParent.Reposition();

        if (this.isFullView)
        {
            this.fullViewScrollView.ResetPivotPosition();
        }
        else
        {
            this.scrollView.ResetPivotPosition();
        }


    }

    /// <summary>
    /// 終了するときの処理
    /// </summary>
    private void EndSequence()
    {

        // Clears the input boxes, which PROCES_AFTER may refill for the next heroine line.
        this.inputMessage.myText = string.Empty;
        this.inputMessageFullView.myText = string.Empty;

        // Moves to the next row, either the following number or the row's jump target.
        this.episodeInfoMgr.UpdateSceneInfo();

        // If the row now current has a choice, NEXT is set again after 1 second. NextSequence then
        // reaches TurningPointChaeck without waiting for a tap.
        if (!string.IsNullOrEmpty(this.episodeInfoMgr.currentMstSceneEpisode.selectType))
        {
            //「選択肢」があるメッセージ用
            this.CallbackWaitForSeconds(()=>
            {
                this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.NEXT;
            }, 1f);
            this.LastActive();
            return;
        }

        // PROCES_AFTER lets Update run the 1 second pause before the next line.
        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.PROCES_AFTER;
        this.LastActive();
    }

    private void LastActive()
    {
        // Once the rows are used up, the send label reads as the story end and blinks, inviting
        // the final tap.
        if (this.episodeInfoMgr.isEndSequence)
        {
            UtilComponent.SetLabel(lblTapText, MST_MESSAGE.STORY.STORY_END);
            UtilComponent.SetLabel(lblTapFullText, MST_MESSAGE.STORY.STORY_END);
            this.TweenActive();
        }
    }
}
