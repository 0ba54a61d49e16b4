/*
 * Runs the screen shown after a live ends. It takes the play result either from memory or from the
 * break data saved in Cache.kvsUser, sends it to the result API for the stage kind, and then plays
 * the result presentation. ViewActionPrep picks the source. DefalutResultCheck or
 * ResultCheckFromTheBreakeData checks the result and leads into SendResultApi, whose success
 * callback hands the response to SetResultData, which saves it and calls ViewPreped. Once the view
 * appears, a chain of callbacks runs in order: page 1, an optional challenge modal, page 2, event
 * item dialogs, the event page, the support friend request, and finally MoveToNextScene. The saved
 * break data is the shared state that lets a restart resume at the furthest saved step; it is
 * written before the request and cleared at EndPage2 and on leaving.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each step of this panel hands control to the next through an action passed to a dialog, view,
/// coroutine or API call, so the order of the chain lives in those callbacks rather than in one
/// method.
/// </summary>
public class LiveResultPanelController : PanelController
{
    //	ネットワークから取得した情報を格納保持するクラス.
    private PlayResultApiData resultData = null;
    /// <summary>center chara image view</summary>
    public GameImageView centerCharaImageView = null;
    /// <summary>The stage result.</summary>
    private OtoStageResult stageResult = null;

    /// <summary>
    /// Shows the score, grade and exp gauge first; InitExpGauge must receive the current exp before
    /// InitPage1 runs.
    /// </summary>
    public DisplayResultPage1 displayResultPage1;

    /// <summary>
    /// Second result page; it is started either after page 1 closes or directly when resuming at
    /// READ_RESULT_PAGE_2.
    /// </summary>
    public DisplayResultPage2 displayResultPage2;
    public GameObject background;

    public Transform trDataViewParent;

    public List<GameImageView> pinsImages;

    /// <summary>
    /// Trigger name fired on bgIconAnimator at animation start and again when page 2 opens; it must
    /// match a trigger defined in that animator controller.
    /// </summary>
    public string bgIconTriggerRemove = "ReMove";

    /// <summary>
    /// Set only on the break-data path; when it equals READ_RESULT_PAGE_2, StartResultAnimation
    /// skips page 1. On the normal path it keeps its default value and page 1 runs.
    /// </summary>
    private MusicBreakData.BREAK_STATE breakedState;

    public Animator bgIconAnimator;

    public GameImageView modalBg;

    [SerializeField]
    protected ButtonComponent moveNextButton = null;

    //通知情報
    protected AppData noticeInfo;

    /// <summary>
    /// Set the first time EndPage1Display runs, so a repeated page 1 callback cannot open the
    /// challenge modal or page 2 a second time.
    /// </summary>
    private bool isEndPage1Display;

    /// <summary>
    /// Guards DisplayPage2 the same way, so page 2 is initialised at most once per panel instance.
    /// </summary>
    private bool isDisplayPage2;

    /// <summary>
    /// Tells the base panel to use the music download loader for this panel's pre-download.
    /// </summary>
    protected override APP_DEFINE.ACCESS.LOADER_TYPE PreResourceDownloadLoaderType
    {
        get
        {
            return APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic;
        }
    }

    /// <summary>
    /// 画面のセットが済んでいる場合.
    /// </summary>
    protected override void ViewActionPrep()
    {
        // Page 1, the background and the next button stay hidden until StartResult, so nothing is
        // shown while the result is still being fetched.
        UtilComponent.SetActive(displayResultPage1, false);
        UtilComponent.SetActive(background, false);
        UtilComponent.SetActive(moveNextButton, false);
        //musicInterfaceにデータがない場合は、BreakDataから流し込む
        if (!MusicInterface.Instance.isSetData)
        {
            // When the live interface holds no data, it is rebuilt from the saved break data; if
            // that fails, the failure dialog reboots the app and no result is sent.
            var isSet = MusicInterface.Instance.SetFromBreakData(Cache.kvsUser.musicBreakData);
            AppDebug.Log("MusicInterface.Instance.SetFromBreakData:" + isSet);
            if (!isSet)
            {
                this.FailedBreakeData();
                return;
            }
        }
        //stageResultInfoはメモリにあったらゲーム終了時に遅れたもの、ない場合は再起動で遅れたもの（10スコアのもの）
        stageResult = OtoGameLauncher.Instance.StageResult;
        // A non-null in-memory result means the stage ended in this session; null means the result
        // has to come from what was saved before a restart.
        if (stageResult != null)
        {
            this.DefalutResultCheck();
        }
        else
        {
            this.ResultCheckFromTheBreakeData();
        }
    }

    /// <summary>
    /// 通常フローから成績画面に来た場合の処理
    /// </summary>
    void DefalutResultCheck()
    {
        // CheckCheatData sets isCheat, so it must run before the branch below reads that flag.
        stageResult.CheckCheatData();

        if (this.stageResult.isCheat == true)
        {
            //チート判定ありそのままBreakDataは保存しない
            this.FailedCheatData();
        }
        else
        {
            //ネットワーク通信前 stageResultは残す
            Cache.kvsUser.musicBreakData.stageResultInfo = stageResult;
            // The result is saved before any request, so that if the app stops during the API
            // call, ResultCheckFromTheBreakeData can find it on the next launch.
            Cache.kvsUser.musicBreakData.Save();

            // A given-up stage never calls the result API: ViewPreped marks the panel ready, and
            // then the failure dialog is shown, whose only button reboots the app.
            if (this.stageResult.StageGivenUp)
            {
                //途中で降りている場合は結果画面APIを飛ばさずライブ降りたことを伝えてライブ選択へ
                this.ViewPreped();
                this.FailedBreakeData();
            }
            else
            {
                //ネットワーク通信
                this.SendResultApi(stageResult);
            }
        }
    }

    /// <summary>
    /// リセット後などの場合の処理
    /// </summary>
    void ResultCheckFromTheBreakeData()
    {
        // Resumes from the furthest saved step. A stored response is shown again, otherwise the
        // stored request is resent with its saved token, otherwise a request is rebuilt from the
        // stored stage result. With none of these, the break data is cleared and the app reboots.
        var breakData = Cache.kvsUser.musicBreakData;
        // Remembers which result page had been reached, so StartResultAnimation can go straight to
        // page 2.
        this.breakedState = breakData.breakState;
        this.stageResult = breakData.stageResultInfo;

        this.stageResult.CheckCheatData();

        if (this.stageResult.isCheat == true)
        {
            //チート判定ありそのままBreakDataは保存しない
            this.FailedCheatData();
            return;
        }

        // A saved response means the server already returned the result, so it is shown without a
        // new request; the saved notice info is restored first because page 2 reads it.
        if (breakData.resultAppData != null)
        {
            this.noticeInfo = breakData.noticeInfo;
            this.SetResultData(breakData.resultAppData);
            return;
        }

        if (breakData.resultSendParam != null)
        {
            // The request body was stored in serialized form by SaveGameResultInfo and is
            // converted back into the dictionary that the two-argument SendResultApi posts.
            var requestParams = AppDataUtil.ConvertToObject(breakData.resultSendParam) as IDictionary<object, object>;

            AppDebug.Log("SendResultApi.From musicBreakData");
            AppDataDump.DumpData(breakData.resultSendParam);

            if (requestParams.ContainsKey("stage_id"))
            {
                AppDebug.Log("stage_id=" + requestParams["stage_id"]);
                var stageId = (string)requestParams["stage_id"];
                // A stored stage_id that is empty after trimming cannot be sent, so the saved data
                // is discarded and the app reboots; for example, a stage_id of " " trims to "" and
                // takes this branch.
                if (string.IsNullOrEmpty(stageId.Trim()))
                {
                    AppDebug.Log("isNullStageId");
                    breakData.Reset();
                    this.FailedBreakeData();
                    return;
                }
            }

            // Only logs the stored event item entries; the request is sent unchanged.
            if (requestParams.ContainsKey("get_event_item_datas"))
            {
                AppDebug.Log(requestParams["get_event_item_datas"].GetType());
                Dictionary<object, object> dictionary = requestParams["get_event_item_datas"] as Dictionary<object, object>;
                if (dictionary != null) foreach (KeyValuePair<object, object> keyValue in dictionary)
                    {
                        AppDebug.Log(keyValue.Key + ":" + keyValue.Value);
                    }
            }

            // Passes the token saved with the first attempt instead of creating a new one, as the
            // one-argument overload does.
            this.SendResultApi(requestParams, breakData.saveResponceKey);
            return;
        }

        // Only the stage result was saved, so the whole request is rebuilt and a new token is
        // made.
        if (breakData.stageResultInfo != null)
        {
            this.stageResult = breakData.stageResultInfo;
            this.SendResultApi(stageResult);
            return;
        }

        // Nothing usable was saved, so the break data is cleared before the reboot dialog.
        breakData.Reset();
        this.FailedBreakeData();
    }

    /// <summary>
    /// 通常フローから行けないため
    /// </summary>
    void FailedBreakeData()
    {
        // The DONE button is the only way out and reboots the app; this method does not reset the
        // break data, so callers that want it cleared do that before calling.
        DialogManager.Show<MessageDialogController>()
            .SetMessage(MST_MESSAGE.LIVE.FAILED_BREAKE_DATA)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args)
           =>
            { AppMgrs.app.Reboot(); });
    }

    /// <summary>
    /// チート判定したら
    /// </summary>
    void FailedCheatData()
    {
        // Clears the live interface and the saved break data before showing the dialog, so the
        // rejected result is not picked up again after the reboot.
        MusicInterface.Instance.ResetMusicInterface();
        Cache.kvsUser.musicBreakData.Reset();
        DialogManager.Show<MessageDialogController>()
            .SetMessage(MST_MESSAGE.LIVE.FAILED_CHEAT_DATA)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args)
           =>
            { AppMgrs.app.Reboot(); })
            ;
    }

    /// <summary>
    /// ノーマルライブ結果API
    /// </summary>
    protected virtual void SendResultApi(OtoStageResult stageResult)
    {
        // Builds the request for a result just played, then saves it together with a fresh
        // response token before sending it; the key strings are the field names the result
        // endpoint receives.
        IDictionary<object, object> requestParams = new Dictionary<object, object>();
        // base
        requestParams.Add("score", this.stageResult.Score);
        requestParams.Add("stage_id", MusicInterface.Instance.mstStageData.stage_id);

        //サポートデータの設定
        var support = MusicInterface.Instance.supportData;
        // Support fields are added only when a support player was used; booleans are sent as "1"
        // or "0", and support_brooch_ids is left out when the list is empty.
        if (support != null)
        {
            AppDataDump.DumpData(MusicInterface.Instance.supportData.appData);
            requestParams.Add("support_user_id", support.userId);
            requestParams.Add("support_chara_id", support.mainCenterCharaId);
            requestParams.Add("support_is_friend", support.isFriend ? "1" : "0");
            requestParams.Add("support_chara_secret_flg", support.isMainCenterCharaSecret ? "1" : "0");
            var broochIds = support.BroochList.Select(e => e.BroochData.BroochId).ToList();
            if (broochIds.Count > 0)
            {
                requestParams.Add("support_brooch_ids", broochIds);
            }
        }

        //コレクションデータのリスト作成
        List<object> charaUniqueIds = new List<object>();
        int charaNum = 0;
        // Empty deck slots are skipped, so chara_unique_ids holds only filled slots, in slotList
        // order.
        foreach (var sendData in MusicInterface.Instance.userDeckData.slotList)
        {
            if (sendData.Value != null)
            {
                AppDebug.Log("key:" + sendData.Key + ", value:" + sendData.Value.charaUniqueId);
                charaUniqueIds.Add(sendData.Value.charaUniqueId);
                charaNum++;
            }
        }

        requestParams.Add("chara_unique_ids", charaUniqueIds);
        requestParams.Add("center_chara_unique_id", MusicInterface.Instance.userDeckData.centerCharaUniqueId);
        requestParams.Add("combo_count", this.stageResult.NumMaxCombo);
        requestParams.Add("miss_count", this.stageResult.NumMissed);
        requestParams.Add("bad_count", this.stageResult.NumBadPerformance);
        requestParams.Add("good_count", this.stageResult.NumGoodPerformance);
        requestParams.Add("perfect_count", this.stageResult.NumGreatPerformance);
        requestParams.Add("skill_count", this.stageResult.NumAppealSkillEmitt);
        // Both combo flags are sent as their ToString text, not as numbers.
        var fullCombo = this.stageResult.fullComboToServer;
        var masterCombo = this.stageResult.masterComboToServer;
        requestParams.Add("full_combo_flg", fullCombo.ToString());
        requestParams.Add("master_flg", masterCombo.ToString());

        // Event fields are added only when an event id is set; the master lookup below expects
        // that id to be present in mstEventData.
        if (MusicInterface.Instance.playEventId != 0)
        {
            requestParams.Add("event_id", MusicInterface.Instance.playEventId);

            var eventData = Cache.mst.mstEventData[MusicInterface.Instance.playEventId];
            // For a normal stage played during a collection event, the red, blue and green item
            // ids come from the stage ratio data for this stage group and are sent with the counts
            // collected; nothing is added when there is no ratio data.
            if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.NORMAL)
            {
                switch (eventData.eventType)
                {
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
                        {
                            var ratioIem = Cache.mst.GetStageRatioData(MusicInterface.Instance.playEventId, MusicInterface.Instance.mstStageData.stage_group_id);
                            if (ratioIem != null)
                            {
                                requestParams.Add("get_event_red_item_id", ratioIem.getItemIdRed);
                                requestParams.Add("get_event_blue_item_id", ratioIem.getItemIdBlue);
                                requestParams.Add("get_event_green_item_id", ratioIem.getItemIdGreen);
                                requestParams.Add("get_event_red_item_count", this.stageResult.itemCountRed);
                                requestParams.Add("get_event_blue_item_count", this.stageResult.itemCountBlue);
                                requestParams.Add("get_event_green_item_count", this.stageResult.itemCountGreen);

                                // The same three id and count pairs are also sent as one
                                // id-to-count dictionary; Dictionary.Add requires the three item
                                // ids to be distinct.
                                var dictionary = new Dictionary<object, object>();
                                dictionary.Add(ratioIem.getItemIdRed, this.stageResult.itemCountRed.ToString());
                                dictionary.Add(ratioIem.getItemIdBlue, this.stageResult.itemCountBlue.ToString());
                                dictionary.Add(ratioIem.getItemIdGreen, this.stageResult.itemCountGreen.ToString());
                                requestParams.Add("get_event_item_datas", dictionary);

                                // check9 is the MD5 of the decimal sum of the three counts and
                                // three ids, followed by a fixed suffix; for example, counts 3, 0,
                                // 2 and ids 10, 11, 12 sum to 38, so "38" plus the suffix is
                                // hashed.
                                int check9Int = 0;
                                check9Int += this.stageResult.itemCountRed;
                                check9Int += this.stageResult.itemCountBlue;
                                check9Int += this.stageResult.itemCountGreen;
                                check9Int += ratioIem.getItemIdRed;
                                check9Int += ratioIem.getItemIdBlue;
                                check9Int += ratioIem.getItemIdGreen;

                                var check9ByteData = UtilFile.GetByteFromText(check9Int.ToString() + "r1b0i50t8");
                                requestParams.Add("check9", UtilFile.GetMD5Value(check9ByteData));
                            }
                            break;
                        }
                }
            }
            else if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
            {
                // For event stages the counts come from dictItemIdCount keyed by item id, and each
                // entry adds key plus value to the sum; for example, item 5 with count 7 adds 12.
                if (this.stageResult.dictItemIdCount != null)
                {
                    int check9Int = 0;
                    var dictionary = new Dictionary<object, object>();
                    foreach (var pair in this.stageResult.dictItemIdCount)
                    {
                        dictionary.Add(pair.Key.ToString(), pair.Value.ToString());
                        check9Int += pair.Key + pair.Value;
                    }

                    requestParams.Add("get_event_item_datas", dictionary);

                    // Only the counts from dictAddItemIdCount enter the sum, not their item ids,
                    // so the same sum feeds check9 after both loops.
                    var skillDictionary = new Dictionary<object, object>();
                    foreach (var pair in this.stageResult.dictAddItemIdCount)
                    {
                        skillDictionary.Add(pair.Key.ToString(), pair.Value.ToString());
                        check9Int += pair.Value;
                    }
                    requestParams.Add("get_skill_increase_event_item_datas", skillDictionary);

                    var check9ByteData = UtilFile.GetByteFromText(check9Int.ToString() + "r1b0i50t8");
                    requestParams.Add("check9", UtilFile.GetMD5Value(check9ByteData));
                }

                // event_cost_ratio_id is sent only when cost ratio data is set.
                if (MusicInterface.Instance.eventCostRatioData != null)
                {
                    requestParams.Add("event_cost_ratio_id", MusicInterface.Instance.eventCostRatioData.EventCostRatioId);
                }

                // Collection events also send date_count, and bingo events send the card id and
                // card unique id; other event types add nothing here.
                switch (eventData.eventType)
                {
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
                    case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
                        {
                            requestParams.Add("date_count", MusicInterface.Instance.dateCount);
                            break;
                        }
                    case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
                    case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
                        {
                            requestParams.Add("bingo_card_id", MusicInterface.Instance.cardId);
                            requestParams.Add("bingo_card_unique_id", MusicInterface.Instance.cardUniqueId);
                            break;
                        }
                }
            }
        }

        // check7 is (ScoreBase + AddScoreSum) * 2 + ResultCheckCheatSum * 3 + ScoreBase; for
        // example, 1000, 200 and 10 give 2400 + 30 + 1000 = 3430, and each assist item id is then
        // added.
        int check7Int = (this.stageResult.ScoreBase + this.stageResult.AddScoreSum) * 2 + this.stageResult.ResultCheckCheatSum * 3 + this.stageResult.ScoreBase;

        if (MusicInterface.Instance.useAssistItemIds.Count > 0)
        {
            requestParams.Add("assist_item_ids", MusicInterface.Instance.useAssistItemIds);
            foreach (int assistItemId in MusicInterface.Instance.useAssistItemIds)
            {
                check7Int += assistItemId;
            }
        }

        // check4 is the MD5 of that number as text with a second fixed suffix; check1 to check3
        // carry the raw inputs of the sum.
        var byteData = UtilFile.GetByteFromText(check7Int.ToString() + "r8b12t0i5t");

        requestParams.Add("check1", this.stageResult.ScoreBase);
        requestParams.Add("check2", this.stageResult.AddScoreSum);
        requestParams.Add("check3", this.stageResult.ResultCheckCheatSum);
        requestParams.Add("check4", UtilFile.GetMD5Value(byteData));

        // check5 to check8 send the deck id and its red, blue and green attribute totals.
        requestParams.Add("check5", MusicInterface.Instance.userDeckData.id);
        requestParams.Add("check6", MusicInterface.Instance.userDeckData.totalAttributeRedValue);
        requestParams.Add("check7", MusicInterface.Instance.userDeckData.totalAttributeBlueValue);
        requestParams.Add("check8", MusicInterface.Instance.userDeckData.totalAttributeGreenValue);

        // Saving the request and the token before sending is what lets a restart resend exactly
        // this request through ResultCheckFromTheBreakeData.
        Cache.kvsUser.musicBreakData.SaveGameResultInfo(requestParams);
        // The token joins the stage id and the current time; for example, stage 1203 becomes
        // "stage1203:" followed by the long time string.
        string responseToken = "stage" +
            MusicInterface.Instance.mstStageData.stage_id + ":" +
            AppDateTime.Now.ToLongTimeString();
        Cache.kvsUser.musicBreakData.saveResponceKey = responseToken;
        Cache.kvsUser.musicBreakData.Save();

        this.SendResultApi(requestParams, responseToken);
    }

    protected virtual void SendResultApi(IDictionary<object, object> requestParams, string saveResponseKey)
    {
        //ステージ区分ごとのアクセスURL
        ApiAccess access = null;
        // Each stage kind posts to its own endpoint, and all of them share the same success and
        // failure callbacks.
        switch (MusicInterface.Instance.stageKind)
        {
            case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
                {
                    access = new ApiAccess("stage/result/index", requestParams, this.ApiSuccessGetStageResult, false, this.GiveUpedResultApi);
                    break;
                }
            case APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT:
                {
                    access = new ApiAccess("event/daily/result/index", requestParams, this.ApiSuccessGetStageResult, false, this.GiveUpedResultApi);
                    break;
                }
            case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
                {
                    // Event stages build the path from the event id; when the stage data is not
                    // already MstEventStageData, it is wrapped from its appData so eventId can be
                    // read.
                    MstEventStageData eventData = MusicInterface.Instance.mstStageData as MstEventStageData;
                    if (eventData == null)
                    {
                        eventData = new MstEventStageData(MusicInterface.Instance.mstStageData.appData);
                    }
                    string apiUrl = string.Format("event/{0}/stage/result/index", eventData.eventId);
                    access = new ApiAccess(apiUrl, requestParams, this.ApiSuccessGetStageResult, false, this.GiveUpedResultApi);
                    break;
                }
            case APP_DEFINE.LIVE.STAGE_KIND.SCENARIO:
                {
                    access = new ApiAccess("scenario/stage/result/index", requestParams, this.ApiSuccessGetStageResult, false, this.GiveUpedResultApi);
                    break;
                }
        }

        // Attaches the response token that was stored with the request in the break data.
        access.AddSaveResponseToken(saveResponseKey);
        // 遅延したAPIはアプリ再起動不要
        access.IgnoreRebootResponse(true);

        // The normal loader is used here, unlike the music loader used for the panel's
        // pre-download.
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// Drops the in-memory result and the live interface, then reboots; this method leaves the
    /// break data untouched, and that break data is what ResultCheckFromTheBreakeData reads after a
    /// restart.
    /// </summary>
    protected void GiveUpedResultApi(Access access)
    {
        //ネットワーク接続に失敗したとき
        OtoGameLauncher.Instance.StageResult = null;
        MusicInterface.ReseteLiveStageInterface();
        AppMgrs.app.Reboot();
    }

    /// <summary>
    /// 成績結果取得API成功
    /// </summary>
    protected void ApiSuccessGetStageResult(ServerAccess access, AppData resultData)
    {
        //通知情報の取得
        this.noticeInfo = resultData["common"]["notice"];
        // Notice info is saved with the break data, so a restart that finds a saved response can
        // restore it for page 2.
        Cache.kvsUser.musicBreakData.noticeInfo = this.noticeInfo;

        var actionData = resultData["action"];

        // ユーザーデータ更新
        if (actionData.ContainsKey("user_data") && actionData["user_data"].ContainsKey("after_challenge_clear_counts"))
        {
            Cache.user.SetUserChallengeData(actionData["user_data"]["after_challenge_clear_counts"]);
        }

        // Only the action part of the response is passed on; SetResultData saves that part, and a
        // resumed session passes the same part back in.
        this.SetResultData(actionData);
    }

    /// <summary>
    /// 画面にセットするデータ
    /// </summary>
    protected void SetResultData(AppData resultData)
    {
        // ConvertItemManager must receive the response before GetConvertedItem is queried in the
        // loop below.
        ConvertItemManager.Instance.SetData(resultData);
        this.resultData = new PlayResultApiData(resultData);

        // 所持メニューのExpの初期値設定
        this.displayResultPage1.InitExpGauge(this.resultData.now_exp);
        // Saving the parsed response marks the server step as done; a restart from here shows it
        // again instead of resending the request.
        Cache.kvsUser.musicBreakData.SaveResultApiData(this.resultData.appData);

        // Each reward item image is queued for pre-download, using the converted item when the
        // manager returns one and the original item otherwise.
        foreach (ItemApiData itemData in this.resultData.itemDataList)
        {
            ItemApiData convertItemData = ConvertItemManager.Instance.GetConvertedItem(itemData);
            if (convertItemData == null)
            {
                PreDownloader.AddItemImage(itemData.itemType, itemData.itemId, APP_DEFINE.DROP_TYPE.NONE);
            }
            else
            {
                PreDownloader.AddItemImage(convertItemData.itemType, convertItemData.itemId, APP_DEFINE.DROP_TYPE.NONE);
            }
        }

        //ライブ終了回想で演出するスキルの場合にアニメに使用するスキル画像をロードしておく
        if (MusicInterface.Instance.eventSkillEffectValues.Count > 0 ||
            MusicInterface.Instance.targetEventItemSkillValues.Count > 0)
        {
            // Both the normal and the light skill icons are queued only when an event skill effect
            // or target item skill will be animated.
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON_LIGHT]);
        }

        // Data is ready at this point, and the appearance methods that run next read resultData.
        this.ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        // The base appearance is reported first, and then the result display starts.
        this.ViewDidApper();
        StartResult();
    }

    private void StartResult()
    {
        UtilComponent.SetActive(displayResultPage1, true);
        UtilComponent.SetActive(background, true);

        // Every pin image shows the user's current pins id.
        foreach (var pinsImage in this.pinsImages)
        {
            pinsImage.LoadItemImage(Cache.user.param.pinsId);
        }

        StartResultAnimation();
    }

    /// <summary>
    /// 結果画面の演出をスタート
    /// </summary>
    private void StartResultAnimation()
    {
        // Both pages' animators are reset before either page is started, so resuming at page 2
        // starts from a clean state.
        this.displayResultPage1.InitAnimator();
        this.displayResultPage2.InitAnimator();
        CreateCharaData();
        if (this.bgIconAnimator != null)
        {
            this.bgIconAnimator.SetTrigger(bgIconTriggerRemove);
        }

        // A restart after page 2 was reached resumes there with the saved response; otherwise page
        // 1 runs, with PlayVoice and EndPage1Display as its callbacks.
        if (this.breakedState == MusicBreakData.BREAK_STATE.READ_RESULT_PAGE_2)
        {
            this.displayResultPage2.InitPage2(this.resultData, this.noticeInfo,null, this.EndPage2);
        }
        else
        {
            this.displayResultPage1.InitPage1(stageResult, resultData, this.PlayVoice, this.EndPage1Display);
        }

        ViewDidApper();
    }

    /// <summary> キャラデータの作成 </summary>
    protected virtual void CreateCharaData()
    {
        this.centerCharaImageView.LoadCharaImage(MusicInterface.Instance.userDeckData.centerCharaData.charaId, MusicInterface.Instance.userDeckData.centerCharaData.isSecret);
    }

    /// <summary>
    /// 評価に応じた音声再生
    /// </summary>
    private void PlayVoice()
    {
        //ライブ以外はスルー
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.NONE) return;

        // gradeIdx values 1 to 5 map to the C, B, A, S and SS result voices; any other value stays
        // NONE and no voice plays.
        var playType = APP_DEFINE.VOICE.PLAY_TYPE.NONE;
        switch (this.resultData.gradeIdx)
        {
            case 1: playType = APP_DEFINE.VOICE.PLAY_TYPE.LIVE_RESULT_C; break;
            case 2: playType = APP_DEFINE.VOICE.PLAY_TYPE.LIVE_RESULT_B; break;
            case 3: playType = APP_DEFINE.VOICE.PLAY_TYPE.LIVE_RESULT_A; break;
            case 4: playType = APP_DEFINE.VOICE.PLAY_TYPE.LIVE_RESULT_S; break;
            case 5: playType = APP_DEFINE.VOICE.PLAY_TYPE.LIVE_RESULT_SS; break;
        }
        if (playType != APP_DEFINE.VOICE.PLAY_TYPE.NONE)
        {
            // The voice is chosen by the center character's profile id.
            int charaProfileId = MusicInterface.Instance.userDeckData.centerCharaData.mstProfile.charaProfileId;
            this.PlayVoice(playType, charaProfileId);
        }
    }

    protected virtual void EndPage1Display()
    {
        // Returns at once on a second call, so the steps after page 1 run only once.
        if (this.isEndPage1Display) return;
        this.isEndPage1Display = true;

        //チャレンジ達成したらチャレンジ達成モーダルを表示
        if (this.resultData.isCleardChallenge)
        {
            // The challenge modal runs AppearViewAfterPage1 when it closes, or runs it at once if
            // the stage has no challenge.
            this.DisplayChallengeModal(this.AppearViewAfterPage1);
        }
        else
        {
            this.AppearViewAfterPage1();
        }
    }

    void AppearViewAfterPage1()
    {
        //シナリオライブの場合はダイアログ専用のデータ表示
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.SCENARIO)
        {
            // Scenario lives show their own data view, which receives MoveToNextScene as its end
            // action, so page 2 and the event dialogs are skipped.
            var view = PrefabBehaviour.Load<ScenarioLiveDataView>(PREFAB_PATH.PARTS.LIVE.SCENARIO_LIVE_DATA_VIEW, this.trDataViewParent);
            view.Init(MusicInterface.Instance.mstStageData.stage_id, this.MoveToNextScene, this.stageResult, this.resultData);
            view.ViewWillApper();

            return;
        }

        // HidePage1 runs as a coroutine, so page 2 starts while page 1's close animation is still
        // playing.
        Action viewPage2 = () =>
        {
            StartCoroutine(this.HidePage1());
            this.DisplayPage2();
        };

        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
        {
            var eventData = Cache.mst.mstEventData[MusicInterface.Instance.playEventId];
            // For loop events, the index of the configured clear border in grade_strings is looked
            // up, and a lower gradeIdx shows a notice that must be closed before page 2; for
            // example, with the border at index 3, grade 2 shows the notice. If the border is not
            // found, IndexOf gives -1 and no grade is lower.
            if (eventData.eventType == APP_DEFINE.EVENT.EVENT_TYPE.LOOP)
            {
                var index = Array.IndexOf(this.resultData.grade_strings, MST_CONFING.LOOP_EVENT_CLEAR_BORDER);
                if (this.resultData.gradeIdx < index)
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.LOOP_EVENT.RESULT_NOTICE_MESSAGE).SetDecideAction(
                        (_) => { viewPage2(); });
                    return;
                }
            }
        }
        viewPage2();
    }

    public IEnumerator HidePage1()
    {
        ////モーダルを閉じるアニメーション
        this.displayResultPage1.modalAnimator.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayClose);
        // Waits half a second for the modal close animation before deactivating page 1.
        yield return new WaitForSeconds(0.5f);
        ////Page1を非表示にする
        UtilComponent.SetActive(this.displayResultPage1.gameObject, false);
        yield break;
    }

    protected  void DisplayPage2()
    {
        // Returns at once if page 2 was already started.
        if (this.isDisplayPage2) return;
        this.isDisplayPage2 = true;
        //背景の移動してないアイコンを削除する
        if (this.bgIconAnimator != null)
        {
            this.bgIconAnimator.SetTrigger(bgIconTriggerRemove);
        }
        this.displayResultPage2.InitPage2(this.resultData, this.noticeInfo,null, this.EndPage2);
    }

    void EndPage2()
    {
        // Page 2 is the last saved step, so the break data is cleared here, and a restart after
        // this point no longer resumes the result.
        Cache.kvsUser.musicBreakData.Reset();

        // For event plays, collected colored items open the color item dialog; otherwise bingo
        // events load the bingo dialog and other events the item dialog. Each of them ends in
        // CheckDisplayEventPage, which non-event plays reach directly.
        if (Cache.mst.mstEventData.ContainsKey(MusicInterface.Instance.playEventId))
        {
            var eventData = Cache.mst.mstEventData[MusicInterface.Instance.playEventId];
            if (this.stageResult.itemCountRed + this.stageResult.itemCountBlue + this.stageResult.itemCountGreen > 0)
            {
                LoadGetColorItemModal(eventData);
            }
            else
            {
                switch (eventData.eventType)
                {
                    case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
                    case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
                        StartCoroutine(LoadBingoResultModal(eventData));
                        break;
                    default: LoadEventGetItemModal(eventData);
                        break;
                }
            }
        }
        else
        {
            this.CheckDisplayEventPage();
        }
    }

    protected void CheckDisplayEventPage()
    {
        // Event stages show the event page; every other stage kind goes straight to the support
        // modal.
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
        {
            DisplayEventPage();
        }
        else
        {
            this.DisplaySupportModal();
        }
    }

    void DisplayEventPage()
    {
        // Expects the stage data to be MstEventStageData. Collection, high score and loop events
        // show the event result view, whose close opens the reward modal and then the support
        // modal.
        var eventStageData = MusicInterface.Instance.mstStageData as MstEventStageData;
        var eventData = Cache.mst.mstEventData[eventStageData.eventId];
        switch (eventData.eventType)
        {
            case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
            case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
            case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
                var collectEventResult = PrefabBehaviour.Load<EventResultDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_RESULT_DATA_VIEW, this.transform);
                collectEventResult.InitEventDataView(this.resultData, MusicInterface.Instance.mstStageData as MstEventStageData, MusicInterface.Instance.eventCostRatioData, () =>
                {
                    this.DisplayGetEventItem(collectEventResult);
                });
                collectEventResult.ViewWillApper();
                break;
            default:
                this.DisplaySupportModal();
                break;
        }
    }

    /// <summary>
    /// A challenge dialog is shown only for stages with challenge data; in every branch endAction
    /// runs last, either from the dialog button or immediately.
    /// </summary>
    public void DisplayChallengeModal(Action endAction)
    {
        var stageData = MusicInterface.Instance.mstStageData;
        if (stageData.IsChallengeData)
        {
            var challengeData = new LiveChallengeData(MusicInterface.Instance.stageKind, stageData, this.resultData.beforeChallengeApiData, this.resultData.afterChallengeApiData);
            // Score and max combo are passed as int, together with the clear count from the
            // response.
            challengeData.SetResultData((int)this.stageResult.Score, (int)this.stageResult.NumMaxCombo, this.resultData.clearCount);

            if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
            {
                DialogManager.Show<EventLiveChallengeDialogController>().SetData(challengeData)
                             .SetDecideButton("CLOSE", APP_DEFINE.SE_ID.DONE, (args) => { if (endAction != null) endAction(); });
            }
            else
            {
                DialogManager.Show<LiveChallengeDialogController>().SetData(challengeData).SetDecideAction(
                    (args) => { if (endAction != null) endAction(); });
            }
        }
        else
        {
            if (endAction != null) endAction();
        }
    }

    private void LoadGetColorItemModal(MstEventData eventData)
    {
        DialogManager.Show<EventLiveResultCollectDialogController>()
            .SetData(MusicInterface.Instance.playEventId, stageResult)
            .SetTitle(eventData.getEventItemText)
            .SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (args) =>
                {
                    this.CheckDisplayEventPage();
                });
    }

    private IEnumerator LoadBingoResultModal(MstEventData eventData)
    {
        GameObject prefab = null;

        // The prefab comes from the event's asset bundle through a callback, and the coroutine
        // checks once per frame until it has been set.
        AppMgrs.assettBndle.LoadPrefab(APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventData.eventId), UtilFile.GetPrefabName<EventBingoResultDialog>(), (_prefab) =>
        {
            prefab = _prefab;
        }, false);

        while (prefab == null)
        {
            yield return null;
        }

        // Without cost ratio data the ratio defaults to 1.
        int costRatio = MusicInterface.Instance.eventCostRatioData != null ? MusicInterface.Instance.eventCostRatioData.Ratio : 1;
        DialogManager.Show<EventBingoResultDialog>(prefab)
            .SetData(eventData.eventId, this.resultData.eventResult.getEventItemDict, this.resultData.eventResult.getAddEventItemDict, costRatio)
            .SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (args) =>
                {
                    this.CheckDisplayEventPage();
                })
            .SetEnableDecideActionOnBackButton(true);

        yield return null;
    }

    private void LoadEventGetItemModal(MstEventData eventData)
    {
        // Merges reward items with collected event items, adding only positive collected counts
        // per item id; for example, rewards {7: 2} and collected {7: 3, 8: 0} give {7: 5}.
        var eventItemDatas = new Dictionary<int, int>();

        if (this.resultData.eventResult.getRewardEventItemData != null && this.resultData.eventResult.getRewardEventItemData.Count > 0)
        {
            eventItemDatas = this.resultData.eventResult.getRewardEventItemData;
        }

        if (this.resultData.eventResult.getEventItemDict != null &&
            this.resultData.eventResult.getEventItemDict.Count > 0)
        {
            foreach (var pair in this.resultData.eventResult.getEventItemDict)
            {
                if (pair.Value > 0)
                {
                    if (!eventItemDatas.ContainsKey(pair.Key))
                    {
                        eventItemDatas.Add(pair.Key, 0);
                    }

                    eventItemDatas[pair.Key] += pair.Value;
                }
            }
        }

        // With no items to show, no dialog opens and the flow continues as if OK had been tapped.
        if (eventItemDatas == null || eventItemDatas.Count == 0)
        {
            // アイテム未取得はなにもせずOKボタンタップ時の処理
            this.CheckDisplayEventPage();
            return;
        }

        // Without cost ratio data the ratio defaults to 1; the dialog is shown once its prefab has
        // loaded from the event bundle.
        int costRatio = MusicInterface.Instance.eventCostRatioData != null ? MusicInterface.Instance.eventCostRatioData.Ratio : 1;
        // アイテム情報を表示
        AssetBundleManager.Instance.LoadPrefab(
            eventId: APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventData.eventId),
            prefabName: UtilFile.GetPrefabName<EventGetItemDialogController>(),
            onLoadAssetAction: (prefab) =>
        {
            DialogManager.Show<EventGetItemDialogController>(prefab)
                .SetData(eventData.eventId, eventItemDatas, this.resultData.eventResult.getAddEventItemDict, costRatio)
                .SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (args) =>
                    {
                        this.CheckDisplayEventPage();
                    })
                .SetEnableDecideActionOnBackButton(true);
        });
    }

    private void DisplayGetEventItem(EventResultDataView eventResultDataView)
    {
        // The reward modal calls DisplaySupportModal when it closes.
        eventResultDataView.DisplayEventRewardModal(this.DisplaySupportModal);
    }

    protected void DisplaySupportModal()
    {
        //サポートリクエスト表示
        if (MusicInterface.Instance.supportData != null && !MusicInterface.Instance.supportData.isFriend)
        {
            DialogManager.Show<SupportRequestDialogController>()
                .SetData(MusicInterface.Instance.supportData)
                .SetDecideButton(MST_MESSAGE.FRIEND.FRIEND_SUCCES_BTN, APP_DEFINE.SE_ID.DONE, (args) =>{ this.RequestFriendRequest((string)args[0]); })
                .SetCancelButton(MST_MESSAGE.FRIEND.FRIEND_APPLY_CANCEL, APP_DEFINE.SE_ID.CANCEL, (args) => { this.MoveToNextScene(); });
        }
        else
        {
            this.MoveToNextScene();
        }
    }

    private void RequestFriendRequest(string userId)
    {
        IDictionary<object, object> requestParams = new Dictionary<object, object>();
        requestParams.Add("user_id", userId);
        // Success and failure both end in MoveToNextScene through their dialogs.
        ApiAccess access = new ApiAccess("user/friend/request/index", requestParams, this.SuccessFriendRequest, null, this.FailedFriendRequest);
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void SuccessFriendRequest(ServerAccess access, AppData appData)
    {
        // The dialog's single button is what moves on to the next scene.
        DialogManager.Show<MessageDialogController>()
            .SetMessage(MST_MESSAGE.LIVE.FRIEND_REQUEST_SUCCESS)
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (args) => { this.MoveToNextScene(); });
    }

    private void FailedFriendRequest(ServerAccess access, AppData appData)
    {
        // The cancel dialog's close action moves on, so a failed friend request does not stop the
        // flow.
        access.ShowCancelDialog(() =>
        {
            this.MoveToNextScene();
        });
    }

    public virtual void MoveToNextScene()
    {
        // メドレー: セットリストに次の曲があれば、次の曲へ進むモーダルを出す
        var medleyList = MusicInterface.Instance.mstListData;
        int nextCount = MusicInterface.Instance.stageCount + 1;
        // Medley events with another song left open the next-stage modal with stageCount + 1 and
        // return, so none of the cleanup below runs; for example, stageCount 0 with three stages
        // opens stage 1.
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT && Cache.mst.mstEventData[MusicInterface.Instance.playEventId].eventType == APP_DEFINE.EVENT.EVENT_TYPE.MEDLEY
            && nextCount < medleyList.stageDataList.Count)
        {
            AppMgrs.scene.ShowModalWithPrefab(new MedleyEventNextStageModalDisplayOption(this.stageResult, medleyList, nextCount, medleyList.stageDataList[nextCount]),
                string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, MusicInterface.Instance.playEventId), APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MEDLEY_NEXT_STAGE_MODAL);
            return;
        }
        // Turns off the first BoxCollider found in this panel's children before leaving.
        var boxCollider = GetComponentInChildren<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
        UtilComponent.SetActive(this.moveNextButton, true);

        // Clears the in-memory result, so the next visit does not treat it as a freshly finished
        // stage.
        OtoGameLauncher.Instance.StageResult = null;
        MusicInterface.Instance.MoveNextPanel();

        //movepanel後にリセット
        Cache.kvsUser.musicBreakData.Reset();

        // The live stage interface is reset after the break data, as the final cleanup of this
        // result.
        MusicInterface.ReseteLiveStageInterface();

        // Forces a garbage collection and unloads assets no longer referenced after the panel
        // change.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
