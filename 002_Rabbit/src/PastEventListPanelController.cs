/*
 * Lists past-event banners for either ranking rewards or reward exchange, depending on the reward
 * type in the panel option. During prep it fills rewardParams, from the event/reward/list API for
 * ranking or from cached master event data for exchange, which can also add box gacha entries. It
 * then passes each banner image to the pre-downloader and calls ViewPreped. When the view appears
 * it rebuilds the table from rewardParams, or shows a no-entries label, and the banner buttons
 * either claim a reward or open the exchange or box gacha panel.
 */
using System.Collections.Generic;
using System.Linq;

public class PastEventListPanelController : PanelController
{
    public UITable tbPastEvent;
    public UILabel lblNone;
    public UILabel lblTitle;

    /// <summary>
    /// Read from the panel option in ViewActionPrep; it also picks the empty-list message in
    /// ViewActionWillApper.
    /// </summary>
    protected APP_DEFINE.EVENT.REWARD_TYPE rewardType;


    /// <summary>
    /// One banner to show: an event and the reward flow it opens. The exchange scan can add the
    /// same event twice, once as EXCHANGE and once as BOX_GACHA.
    /// </summary>
    private struct RewardParam
    {
        public int eventId;
        public APP_DEFINE.EVENT.REWARD_TYPE rewardType;
        public RewardParam(int id, APP_DEFINE.EVENT.REWARD_TYPE type)
        {
            eventId = id;
            rewardType = type;
        }
    }
    private List<RewardParam> rewardParams = new List<RewardParam>();

    protected override void ViewActionPrep()
    {
        // Cleared first so that preparing the panel again does not append to entries from an
        // earlier visit.
        rewardParams.Clear();

        rewardType = GetOption<PastEventPanelDisplayOption>().rewardType;
        switch(rewardType)
        {
        case APP_DEFINE.EVENT.REWARD_TYPE.RANKING:
            ApiGetPastEventData();
            break;
        case APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE:
            InitExchagePage();
            break;
        default: 
            break;
        }
    }

    private void ApiGetPastEventData()
    {
        var param = new Dictionary<object, object>
        {
        };
        // Sends an empty parameter set; success goes to ApiSuccessGetPastEventData and errors go
        // to ApiErrorViewApper.
        var api = new ApiAccess("event/reward/list", param, ApiSuccessGetPastEventData, ApiErrorViewApper);
        AppMgrs.access.AccessSet(api);
    }

    private void ApiSuccessGetPastEventData(Access access, AppData eventList)
    {
        IDictionary<int, System.TimeSpan> timeSpans = new Dictionary<int, System.TimeSpan>();
        // Each id in action.not_received_ranking is paired with AppDateTime.LimitTime of that
        // event's master close date.
        foreach (AppData item in eventList["action"]["not_received_ranking"])
        {
            int event_id = (int)item;
            // Dictionary.Add throws if the response lists the same event id twice, and the master
            // lookup throws for an id missing from mstEventData.
            timeSpans.Add(event_id, AppDateTime.LimitTime(Cache.mst.mstEventData[event_id].closeDate));
        }
        // Largest span first: spans of 3 and 10 days put the 10-day event at the top of the list.
        var orderdTimeSpans = timeSpans.OrderByDescending(k => k.Value);

        foreach (var item in orderdTimeSpans)
        {
            rewardParams.Add(new RewardParam(item.Key, APP_DEFINE.EVENT.REWARD_TYPE.RANKING));
        }

        InitRankingPage();
    }

    private void InitRankingPage()
    {
        UtilComponent.SetLabel(lblTitle, MST_MESSAGE.PAST_EVENT.REWARD_RANKING);

        // With no entries there is nothing to download, so the panel is marked prepared straight
        // away.
        if (rewardParams.Count == 0)
        {
            ViewPreped();
        }
        else
        {
            ResouceDownload();
        }
    }

    /// <summary>
    /// Scans every cached master event. An event inside its openDate to exchangeCloseDate window
    /// gets an EXCHANGE entry. An event whose openDate has passed gets a BOX_GACHA entry when its
    /// box gacha data exists and is flagged isShow.
    /// </summary>
    private void InitExchagePage()
    {
        UtilComponent.SetLabel(lblTitle, MST_MESSAGE.PAST_EVENT.REWARD_EXCHANGE);

        foreach (var item in Cache.mst.mstEventData)
        {
            int eventId = item.Value.eventId;
            // Event id 409 is left out of both checks.
            if (eventId == 409)
            {
                continue;
            }
            if (AppDateTime.IsWithIn(item.Value.openDate, item.Value.exchangeCloseDate))
            {
                rewardParams.Add(new RewardParam(eventId, APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE));
            }
            if (AppDateTime.IsPast(item.Value.openDate))
            {
                IDictionary<int, MstEventBoxGachaData> mstBoxGachaDic = Cache.mst.GetEventBoxGachaDictionary(eventId);
                if (mstBoxGachaDic != null)
                {
                    // Only the first value the dictionary enumerates decides visibility; First
                    // throws on an empty but non-null dictionary.
                    MstEventBoxGachaData boxGachaData = mstBoxGachaDic.Values.First();
                    if (boxGachaData.isShow)
                    {
                        rewardParams.Add(new RewardParam(eventId, APP_DEFINE.EVENT.REWARD_TYPE.BOX_GACHA));
                    }
                }
            }
        }

        if (rewardParams.Count == 0)
        {
            ViewPreped();
        }
        else
        {
            ResouceDownload();
        }
    }

    /// <summary>
    /// Hides the empty label and calls AddImage once per entry, so an event with both EXCHANGE and
    /// BOX_GACHA entries is passed twice; ViewPreped follows right after the queuing.
    /// </summary>
    private void ResouceDownload()
    {
        UtilComponent.SetActive(lblNone, false);

        for (int i = 0; i < rewardParams.Count; i++)
        {
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.BANNER_SHOP_EVENT, rewardParams[i].eventId);
        }
        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        // Old banners are destroyed first so that rebuilding the table does not duplicate them.
        UtilComponent.DestroyChildren(tbPastEvent.gameObject);
        // Ranking and exchange each set their own empty message; any other reward type keeps the
        // label's current text but still shows it.
        if (rewardParams.Count == 0)
        {
            switch (rewardType)
            {
            case APP_DEFINE.EVENT.REWARD_TYPE.RANKING:
                UtilComponent.SetLabel(lblNone, MST_MESSAGE.SHOP.SHOP_NO_GET_REWARD_EVENT);
                break;
            case APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE:
                UtilComponent.SetLabel(lblNone, MST_MESSAGE.SHOP.SHOP_NO_EXCHANGE);
                break;
            default:
                break;
            }
            UtilComponent.SetActive(lblNone, true);
            ViewDidApper();
        }
        else
        {
            CreateDataView();
        }
    }

    /// <summary>
    /// Loads one banner prefab per entry under the table, then repositions the table once and
    /// signals ViewDidApper.
    /// </summary>
    private void CreateDataView()
    {
        for (int i = 0; i < rewardParams.Count; i++)
        {
            int eventId = rewardParams[i].eventId;
            APP_DEFINE.EVENT.REWARD_TYPE rewardType = rewardParams[i].rewardType;
            MstEventData mEvent = Cache.mst.mstEventData[eventId];
            PastEventBannerDataView bannerDataView = null;
            switch (rewardType)
            {
            case APP_DEFINE.EVENT.REWARD_TYPE.RANKING:
                bannerDataView = PrefabBehaviour.Load<PastEventBannerDataView>(PREFAB_PATH.PARTS.EVENT.PAST_EVENT_BANNER_DATA_VIEW, tbPastEvent.transform);
                bannerDataView.Init(eventId, mEvent.openDate, mEvent.exchangeCloseDate, rewardType);
                // A ranking banner claims its reward through the banner itself instead of opening
                // another panel.
                bannerDataView.InitBtn(bannerDataView.buttonComponent, _dataView =>
                {
                    bannerDataView.OnGetReward();
                });
                UtilComponent.SetActive(bannerDataView.objGetRewardButton, true);
                UtilComponent.SetActive(bannerDataView.objExchangeLimit, false);
                break;
            case APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE:
                // The exchange window is checked again at display time; an entry whose window has
                // ended by now gets no banner.
                if (!AppDateTime.IsWithIn(mEvent.openDate, mEvent.exchangeCloseDate))
                {
                    continue;
                }
                bannerDataView = PrefabBehaviour.Load<PastEventBannerDataView>(PREFAB_PATH.PARTS.EVENT.PAST_EVENT_BANNER_DATA_VIEW, tbPastEvent.transform);
                bannerDataView.Init(eventId, mEvent.openDate, mEvent.exchangeCloseDate, rewardType);
                bannerDataView.InitBtn(bannerDataView.buttonComponent, GoToExchangePage);
                UtilComponent.SetActive(bannerDataView.objGetRewardButton, false);
                UtilComponent.SetActive(bannerDataView.objExchangeLimit, true);
                break;
            case APP_DEFINE.EVENT.REWARD_TYPE.BOX_GACHA:
                // The shown end date starts as the event close date and, once the event has
                // opened, becomes the latest box gacha close date if one is later: an event
                // closing at T with records closing at T+2 and T+5 shows T+5.
                System.DateTime closeDate = mEvent.closeDate;
                if (AppDateTime.IsPast(mEvent.openDate))
                {
                    closeDate = GetBoxGachaLastCloseDate(eventId, closeDate);
                }
                bannerDataView = PrefabBehaviour.Load<PastEventBannerDataView>(PREFAB_PATH.PARTS.EVENT.PAST_EVENT_BANNER_DATA_VIEW, tbPastEvent.transform);
                bannerDataView.Init(eventId, mEvent.openDate, closeDate, rewardType);
                bannerDataView.InitBtn(bannerDataView.buttonComponent, GoToBoxGachaPage);
                UtilComponent.SetActive(bannerDataView.objGetRewardButton, false);
                UtilComponent.SetActive(bannerDataView.objExchangeLimit, true);
                break;
            default: 
                break;
            }


            bannerDataView.ViewWillApper();
        }
        tbPastEvent.Reposition();
        ViewDidApper();
    }

    /// <summary>
    /// Opens the exchange panel for the tapped banner's event, passing false to Next where OnBack
    /// passes true.
    /// </summary>
    public void GoToExchangePage(BaseDataView dataView)
    {
        PastEventBannerDataView pastEventBannerDataView = dataView as PastEventBannerDataView;
        PanelDisplayOption option = new EventExchangePanelDisplayOption(pastEventBannerDataView.eventId, null);
        AppMgrs.scene.Next(option, false);
    }

    public void GoToBoxGachaPage(BaseDataView dataView)
    {
        PastEventBannerDataView pastEventBannerDataView = dataView as PastEventBannerDataView;
        PanelDisplayOption option = new EventBoxGachaPanelDisplayOption(pastEventBannerDataView.eventId, null);
        AppMgrs.scene.Next(option, false);
    }

    /// <summary>
    /// Back always goes to the shop page.
    /// </summary>
    public override void OnBack()
    {
        PageDisplayOption option = new ShopDisplayOption();
        AppMgrs.scene.Next(option, true);
    }

    /// <summary>
    /// Returns the latest of the given closeDate and every box gacha record's closeDate; a null
    /// dictionary returns closeDate unchanged.
    /// </summary>
    private System.DateTime GetBoxGachaLastCloseDate(int eventId, System.DateTime closeDate)
    {
        IDictionary<int, MstEventBoxGachaData> mstBoxGachaDic = Cache.mst.GetEventBoxGachaDictionary(eventId);

        if (mstBoxGachaDic != null)
        {
            foreach (var boxGachaData in mstBoxGachaDic)
            {
                if (closeDate < boxGachaData.Value.closeDate)
                {
                    closeDate = boxGachaData.Value.closeDate;
                }
            }
        }
        
        return closeDate;
    }
}
