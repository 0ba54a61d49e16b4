/*
 * Shows the top screen of one event. During preparation it downloads every event image type and
 * the event's BGM sound bank, then registers that bank and requests the event's top data from the
 * server. The response fills in the ranking, points, held item count per attribute, next exchange
 * reward and event period, then marks the view prepared. When the current time falls outside the
 * event period, the shadowed music button and the end mask are turned on. The buttons open gift
 * and detail modals, or move behind a transition to the ranking or event music selection panels,
 * passing the event id along.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventPanelController : PanelController
{
    public GameImageView backgroundImage;
    public UILabel lblRanking;
    public UILabel lblEventPoint;
    public UILabel lblNextPoint;
    public UILabel lblNextItem;
    public UILabel lblItemRedNum;
    public UILabel lblItemGreenNum;
    public UILabel lblItemBlueNum;
    public UILabel lblEventTarm;
    public GameImageView imgEventBackSub;
    public GameImageView imgBtnGift;
    public GameImageView imgBtnDetail;
    public GameImageView imgBtnRanking;
    public GameImageView imgBtnMusic;
    public GameImageView imgBtnMusicShadow;
    public GameObject eventEndMask;

    /// <summary>
    /// Read from the display options in ViewActionPrep and again in ResourseDownLoad. Image names,
    /// the sound bank name, the API request and every master lookup use it.
    /// </summary>
    private int targetEventId;
    /// <summary>
    /// Points from the last top response, 0 if none arrived, and passed on to the gift modal.
    /// </summary>
    private int userPoint;

    /// <summary>
    /// Starts at 1 and is kept when the response has no "date_count"; it selects the row read from
    /// the eventCollect table.
    /// </summary>
    private int dateCount = 1;

    private EventPageController eventPageController
    {
        get { return AppMgrs.page.CurrentPage as EventPageController; }
    }

    #region override

	protected override void ViewActionPrep()
	{
		this.targetEventId = this.GetOption<EventTopPanelDisplayOption>().eventId;

		// Preparation goes download, then sound bank registration and the API call, then
		// ApiSuccessGetEventData, which finally calls ViewPreped.
		ResourseDownLoad();
	}

    protected override void ViewActionWillApper()
    {
        if (eventPageController != null)
        {
            eventPageController.LoadBackGroundImage(targetEventId);
        }

        AppMgrs.audio.PlayBgm("event_bgm_main");

        ViewDidApper();
    }

    #endregion

    private void ResourseDownLoad()
    {
        targetEventId = this.GetOption<EventTopPanelDisplayOption>().eventId;

        var resource = new ResourceDownLoad(ApiGetEventData, ResourseDownLoadError);
        // 必要なリソースダウンロード
        resource.AddEventImage(targetEventId, 0, new List<APP_DEFINE.FILE.EVENT.IMAGE_TYPE>(APP_DEFINE.FILE.EVENT.IMAGE_PATHS.Keys));
        resource.AddAcb(
            string.Format(
                APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT,
                this.targetEventId),
            AppCriAtom.BIND_TYPE.TEMP);

        // The API call starts only after this download succeeds, inside ApiGetEventData; a failed
        // download goes to ResourseDownLoadError instead.
        AppMgrs.access.AccessKeeperSet(
            resource,
            APP_DEFINE.ACCESS.LOADER_TYPE.Download);
    }

    private void ApiGetEventData(AccessKeeper accessKeeper)
    {
        // Registers the downloaded bank under the same name format and TEMP binding that were used
        // for the download.
        AppMgrs.criAtom.AddAcbFile(
            string.Format(
                APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT,
                this.targetEventId),
            AppCriAtom.BIND_TYPE.TEMP);

        var apiOptions = new Dictionary<object, object>() {
            { "event_id", targetEventId }
        };

        // API利用
        ApiAccess access = new ApiAccess("event/top/index"
                                        , apiOptions
                                        , ApiSuccessGetEventData
                                        , ApiErrorViewApper);
       
        AppMgrs.access.AccessSet(
            access,
            APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void ApiSuccessGetEventData(Access access, AppData resultData)
    {
        SetEventImage();

        var actionData = resultData["action"];

        // 自分のランキング
        if (actionData["user_ranking"] != null && string.IsNullOrEmpty(actionData["user_ranking"]) == false)
        {
            // Groups thousands, so 12345 is shown as "12,345" followed by the rank suffix.
            UtilComponent.SetLabel(lblRanking, string.Format("{0:#,0}位", (int)actionData["user_ranking"]));
        }
        // 自分の獲得ポイント
        if (actionData["user_event_point"] != null && string.IsNullOrEmpty(actionData["user_event_point"]) == false)
        {
            userPoint = (int)actionData["user_event_point"];
            UtilComponent.SetLabel(lblEventPoint, string.Format("{0:#,0}", userPoint));
        }

        // dateCount is overwritten only when the response carries it; otherwise the previous value
        // is kept.
        if (actionData.ContainsKey("date_count") == true)
        {
            dateCount = actionData["date_count"];
        }

        // 収集楽曲データ
        var collectData = Cache.mst.eventCollect[targetEventId][dateCount];
        // 収集アイテムデータ
        var red_item_id = Cache.mst.GetEventItemIdFromColectData(targetEventId, OtoAttribute.ATTRIB.RED);
        var blue_item_id = Cache.mst.GetEventItemIdFromColectData(targetEventId, OtoAttribute.ATTRIB.BLUE);
        var green_item_id = Cache.mst.GetEventItemIdFromColectData(targetEventId, OtoAttribute.ATTRIB.GREEN);

        // 現在所持しているアイテム
        if (actionData["event_item_data"] != null && string.IsNullOrEmpty(actionData["event_item_data"]) == false)
        {
            Cache.user.SetEventItemData(actionData["event_item_data"]);

            var itemData = Cache.user.eventItemHaving;
            // Only items found in the user's cache update their label; the others keep their
            // earlier text.
            if (itemData.ContainsKey(red_item_id) == true)
            {
                UtilComponent.SetLabel(lblItemRedNum, string.Format("{0:#,0}", itemData[red_item_id].itemCount));
            }
            if (itemData.ContainsKey(blue_item_id) == true)
            {
                UtilComponent.SetLabel(lblItemBlueNum, string.Format("{0:#,0}", itemData[blue_item_id].itemCount));
            }
            if (itemData.ContainsKey(green_item_id) == true)
            {
                UtilComponent.SetLabel(lblItemGreenNum, string.Format("{0:#,0}", itemData[green_item_id].itemCount));
            }
        }

        // 次の交換商品までに必要なポイント
        if (actionData["next_event_need_pt"] != null && string.IsNullOrEmpty(actionData["next_event_need_pt"]) == false)
        {
            UtilComponent.SetLabel(lblNextPoint, string.Format("{0:#,0}", (int)actionData["next_event_need_pt"]));
        }
        // 次の交換商品
        if (actionData["next_event_item_id"] != null && string.IsNullOrEmpty(actionData["next_event_item_id"]) == false)
        {
            var eventExchangeData = Cache.mst.mstEventExchangeData[(int)actionData["next_event_item_id"]];
            UtilComponent.SetLabel(lblNextItem, eventExchangeData.displayText);
        }

        // イベント期間
        string openDateString, closeDateString;
        DateTime openDate = Cache.mst.mstEventData[targetEventId].openDate;
        // Month/day, the abbreviated weekday name from the current culture, then hours and
        // minutes.
        openDateString = openDate.ToString("MM/dd(ddd)HH:mm");
        closeDateString = Cache.mst.mstEventData[targetEventId].closeDate.ToString("MM/dd(ddd)HH:mm");
        UtilComponent.SetLabel(lblEventTarm, string.Format("{0}〜{1}まで開催中", openDateString, closeDateString));

        // Outside the period the shadow and mask are turned on. Nothing here turns them off, so
        // inside the period they keep their prior state.
        if (AppDateTime.IsWithIn(
            Cache.mst.mstEventData[targetEventId].openDate,
            Cache.mst.mstEventData[targetEventId].closeDate) == false)
        {
            UtilComponent.SetActive(imgBtnMusicShadow, true);
            UtilComponent.SetActive(eventEndMask, true);
        }

        ViewPreped();
    }

    /// <summary>
    /// イベント画像取得
    /// </summary>
    private void SetEventImage()
    {
        SetLoadTexture(imgEventBackSub, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.TOP_BACK_SUB);
        SetLoadTexture(imgBtnGift, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.TOP_BTN_GIFT);
        SetLoadTexture(imgBtnDetail, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.TOP_BTN_DETAIL);
        SetLoadTexture(imgBtnRanking, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.TOP_BTN_RANKING);
        SetLoadTexture(imgBtnMusic, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.TOP_BTN_MUSIC);
        SetLoadTexture(imgBtnMusicShadow, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.TOP_BTN_MUSIC);
    }

    /// <summary>
    /// Image types without an IMAGE_PATHS entry are ignored, so the view keeps whatever it showed
    /// before.
    /// </summary>
    private void SetLoadTexture(GameImageView gameImageView, APP_DEFINE.FILE.EVENT.IMAGE_TYPE imageType)
    {
        if (APP_DEFINE.FILE.EVENT.IMAGE_PATHS.ContainsKey(imageType) == false)
        {
            return;
        }

        string imageSuffix = APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageType];
        string imageName = string.Format(imageSuffix, targetEventId);
        gameImageView.LoadImageName(imageName, false);
    }

    #region タップアクション

    /// <summary>
    /// イベントギフト
    /// </summary>
    public void OnGift()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.EVENT_GIFT_MODAL);
        modalDispOpt.option["event_id"] = targetEventId;
        modalDispOpt.option["user_event_point"] = userPoint;
        AppMgrs.scene.ShowModal(modalDispOpt);
    }

    /// <summary>
    /// イベント詳細
    /// </summary>
    public void OnDetail()
    {
        ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.INFO_MODAL);
        modalDispOpt.option["info_id"] = Cache.mst.mstEventData[targetEventId].infoId;
        modalDispOpt.option["info_list_type"] = APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT;
        AppMgrs.scene.ShowModal(modalDispOpt);
    }

    /// <summary>
    /// ランキング
    /// </summary>
    public void OnRanking()
    {
        EventRankingPanelDisplayOption pOpt = new EventRankingPanelDisplayOption(targetEventId);
        NextWithTransition(pOpt);
    }

    /// <summary>
    /// 楽曲選択する
    /// </summary>
    public void OnMusic()
    {
        EventMusicSelectPanelDisplayOption pOpt = new EventMusicSelectPanelDisplayOption(targetEventId);
        NextWithTransition(pOpt);
    }

    /// <summary>
    /// The scene change and the transition close both run inside the Open callback, so the next
    /// panel is built behind the transition.
    /// </summary>
    private void NextWithTransition(PanelDisplayOption dispOpt)
    {
        AppMgrs.page.Transitioner.Open(() =>
        {
            AppMgrs.scene.Next(dispOpt);
            AppMgrs.page.Transitioner.Close();
        });
    }
    #endregion
}
