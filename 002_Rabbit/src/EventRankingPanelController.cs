/*
 * Shows an event's ranking with separate top and around views, each with its own background image
 * and a group of alpha tweens. Preparation reads the event id from the display option, looks up
 * the event and calls the event ranking API; its success builds the rank items and marks the panel
 * prepared. The first appearance sets the alpha groups and loads three event images, while later
 * appearances only restore the header title. Back navigation sets a flag so that disappearing runs
 * inside a page transition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventRankingPanelController : BaseRankingPanelController
{
    /// <summary>イベントID</summary>
    int eventID;
    /// <summary>イベントデータ</summary>
    MstEventData eventData;

    /// <summary>TOPランキング背景のプール用ビュー</summary>
    public GameImageView topRankingImageView = null;
    /// <summary>TOPランキング背景の画像群</summary>
    public OtoAlphaTo[] topRankingAlphaTo;

    /// <summary>周辺ランキング背景のプール用ビュー</summary>
    public GameImageView arroundRankingImageView = null;
    /// <summary>周辺ランキング背景の画像群</summary>
    public OtoAlphaTo[] arroundRankingAlphaTo;

    /// <summary>
    /// 切り替えボタンの画像
    /// TOPの場合は周辺ランキングへ切り替えボタン
    /// 周辺の場合はTOPランキングへ切り替えボタン
    /// </summary>
    public GameImageView rankingBtnArroundImageView = null;
    /// <summary>EVDisplayOption</summary>
    public EventRankingPanelDisplayOption evDispOpt;
    /// <summary>TOPランキングの現在順位表示</summary>
    public UILabel lblTopUserRanking;
    /// <summary>周囲ランキングの現在順位表示</summary>
    public UILabel lblAroundUserRanking;


    /// <summary>戻るボタンが押されているかの判定用</summary>
    bool isBacking = false;

    #region Property
    /// <summary>
    /// COLLECT_HIGHSCORE events use the score ranking row prefab, and all others the plain one. It
    /// reads eventData, so it needs ViewActionPrep to have run first.
    /// </summary>
    protected override string pathRankDataView
    {
        get
        {
            switch (eventData.eventType)
            {
                case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
                    return PREFAB_PATH.PARTS.EVENT.SCORE_RANKING_DATA_VIEW;
                default:
                    return PREFAB_PATH.PARTS.EVENT.RANKING_DATA_VIEW;
            }
        }
    }
    #endregion

    #region ViewAction
    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblTopUserRanking, MST_MESSAGE.LIVE.USER_RANKING);
        UtilComponent.SetLabel(lblAroundUserRanking, MST_MESSAGE.LIVE.USER_RANKING);
        //ランキングパネルの初期化
        InitRankingPanel();
        // This one event id drives the master lookup, the API parameter and the images loaded
        // later.
        evDispOpt = GetOption<EventRankingPanelDisplayOption>();
        eventID = evDispOpt.eventId;
        eventData = Cache.mst.mstEventData[eventID];

        IDictionary<object, object> param;
        param = new Dictionary<object, object>() {
            { "event_id", evDispOpt.eventId },
        };

        var api = new ApiAccess("event/ranking/index", param,
            SuccessedRankingApi,
            false,
            ApiErrorViewApper);
        AppMgrs.access.AccessSet(api);
        // Cleared on each preparation, so only a back press after it triggers the transition.
        isBacking = false;
    }

    /// <summary>
    /// Does not call the base; InitEventRankingPage finishes with ViewDidApper.
    /// </summary>
    protected override void ViewActionWillApper()
    {
        //画像取得と表示
        InitEventRankingPage();
    }


    /// <summary>
    /// ランキングAPIの成功側
    /// RankingResponseに変換してマスタ取得と表示
    /// </summary>
    /// <param name="access">API</param>
    /// <param name="appData">レスポンスデータ</param>
    void SuccessedRankingApi(ServerAccess access, AppData appData)
    {
        // Logs the action block, wraps it in RankingResponse and starts building rows before
        // reporting preparation done.
        AppDataDump.DumpData(appData["action"]);
        var res = new RankingResponse(appData["action"]);
        StartMakeRankingItem(res);
        ViewPreped();
    }


    /// <summary>
    /// イベントランキングページを初期化
    /// 背景の取得＆見えなくしておく
    /// </summary>
    void InitEventRankingPage()
    {
        // On first display, the around view is made invisible, the top view opaque, and three
        // event images are loaded. After that only the header is updated: the panel title for top
        // ranking, the around-ranking text otherwise.
        if (!despleyed)
        {
            foreach (var tweenObj in arroundRankingAlphaTo)
            {
                tweenObj.ForceAlpha(0);
            }
            foreach (var tweenObj in topRankingAlphaTo)
            {
                tweenObj.ForceAlpha(1);
            }

            SetLoadTexture(topRankingImageView, evDispOpt.eventId, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RANKING_TOP_BACK);
            SetLoadTexture(arroundRankingImageView, evDispOpt.eventId, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RANKING_ARROUND_BACK);
            SetLoadTexture(rankingBtnArroundImageView, evDispOpt.eventId, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RANKING_BTN_ARROUND);
        }
        else
        {
            string title = isTopRanking ? panelDispOpt.Title : MST_MESSAGE.LIVE.AROUND_RANKING;
            AppMgrs.scene.headerCtrl.ChangeHeaderPanelName(title);
        }

        ViewDidApper();
    }


    /// <summary>
    /// 指定種別のイベント画像を読み込む
    /// </summary>
    void SetLoadTexture(GameImageView gameImageView, int eventId, APP_DEFINE.FILE.EVENT.IMAGE_TYPE imageType)
    {
        // Image types without a path entry load nothing; paths are formatted with the event id.
        if (!APP_DEFINE.FILE.EVENT.IMAGE_PATHS.ContainsKey(imageType)) return;
        string fileName = string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageType], eventId);
        gameImageView.LoadImageName(fileName);
    }

    /// <summary>
    /// TOPランキングへ切り替え
    /// </summary>
    protected override void SwitchTopRank()
    {
        // Returns without change when the inherited isTopRanker flag is set. Otherwise the top
        // group fades in, the around group fades out, and the toggle button shows the around
        // image, the view the next press leads to.
        if (isTopRanker) return;
        //Alphaをtween
        foreach (var tweenObj in arroundRankingAlphaTo)
        {
            tweenObj.SetAlphaTo(0);
        }
        foreach (var tweenObj in topRankingAlphaTo)
        {
            tweenObj.SetAlphaTo(1);
        }
        //次行くランキング画像に変更
        SetLoadTexture(rankingBtnArroundImageView, eventID, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RANKING_BTN_ARROUND);

        base.SwitchTopRank();
    }
    /// <summary>
    /// 周辺ランキングへ切り替え
    /// </summary>
    protected override void SwitchAroundRank()
    {
        // Mirror of SwitchTopRank with the same isTopRanker guard: the around group fades in, the
        // top group fades out, and the button shows the top image.
        if (isTopRanker) return;
        //Alphaをtween
        foreach (var tweenObj in arroundRankingAlphaTo)
        {
            tweenObj.SetAlphaTo(1);
        }
        foreach (var tweenObj in topRankingAlphaTo)
        {
            tweenObj.SetAlphaTo(0);
        }
        //次行くランキング画像に変更
        SetLoadTexture(rankingBtnArroundImageView, eventID, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RANKING_BTN_TOP);
        base.SwitchAroundRank();
    }

    public override void PanelWillBack()
    {
        isBacking = true;
    }
    protected override void ViewActionWillDisappear()
    {
        // When leaving through back, the base disappearance runs inside the transition's open
        // callback, and the transition closes right after.
        if (isBacking)
        {
            AppMgrs.page.Transitioner.Open(() =>
            {
                base.ViewActionWillDisappear();
                AppMgrs.page.Transitioner.Close();
            });
        }
        else
        {
            base.ViewActionWillDisappear();
        }
    }
    #endregion
}
