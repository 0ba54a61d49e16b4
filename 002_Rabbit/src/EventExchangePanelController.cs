/*
 * Runs the event exchange panel, where items are traded for other items. On prep it reads the
 * event from the panel option, fills the title, close-date and help labels, fits the scroll
 * centering to the screen aspect, and requests the exchange list from the server. The success
 * handler stores held items, exchange counts and hall coin, queues images, then marks the view
 * prepared. Each time the panel appears, Init builds the strip of held items and the sorted
 * exchange list. An exchange callback deducts costs from cached holdings, updates dicExchangeCount
 * and dicUserHaveItem, and refreshes both views.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using Rabbit.Model;
using Syrobex;

public class EventExchangePanelController : PanelController
{
    public UIGrid gridUserItem;
    public UISprite userItemBg;
    public UIGrid gridExchangeItem;
    public UIScrollView scrollView;
    public GameObject baseUserItemDataView;
    public GameImageView backGroundImage;
    public DataViewListComponent dataListView;
    [SerializeField] private UILabel eventTitleLabel;
    [SerializeField] private UILabel eventDateLabel;
    [SerializeField] private UICenterOnChild uiCenterOnChild;
    [SerializeField] private UILabel helpLabel;
    private int eventId;
    protected IEventSubTutorialModel _eventSubTutorialModel;

    /// <summary>
    /// Times each exchange entry has been used, keyed by entry ID. It is filled from the server
    /// response and raised locally after each exchange.
    /// </summary>
    private IDictionary<int, int> dicExchangeCount = new Dictionary<int, int>();
    /// <summary>
    /// Entries in display order. Index i always matches dispViewList[i], and the refresh after an
    /// exchange relies on that pairing.
    /// </summary>
    private List<MstEventExchangeItemData> dispList;
    private List<EventExchangeItemDataView> dispViewList = new List<EventExchangeItemDataView>();
    
    private int GetExchangeCount(int id)
    {
        // An ID the server did not report counts as zero exchanges, so that entry sorts and
        // displays as untouched.
        if (!dicExchangeCount.ContainsKey(id))
        {
            return 0;
        }
        
        return dicExchangeCount[id];
    }

    /// <summary>ALL持ちタブ内情報(getItemで開くポップアップで必要になる)</summary>
    private Dictionary<int, int> dicUserHaveItem = new Dictionary<int, int>();
    public int GetUserHaveItem(int exchangeItemId)
    {
        // Keyed by exchange entry ID, as CreateList passes item.id. Returns 0 when the response
        // carried no count for that entry.
        if (!dicUserHaveItem.ContainsKey(exchangeItemId))
        {
            return 0;
        }

        return dicUserHaveItem[exchangeItemId];
    }

    #region パネルアクション
    // 初期化
    protected override void ViewActionPrep()
    {
        eventId = GetOption<EventExchangePanelDisplayOption>().eventId;
        MstEventData eventData = Cache.mst.GetEventData(eventId);
        UtilComponent.SetLabel(eventTitleLabel, eventData.title);
        // The close date goes through ConvertFromLanguage and is then formatted as year/month/day
        // hour:minute into the message template.
        UtilComponent.SetLabel(eventDateLabel,
            string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_TOP_OPEN_LIMIT,
                eventData.exchangeCloseDate.ConvertFromLanguage().ToString("yyyy/MM/dd HH:mm")));
        UtilComponent.SetLabel(helpLabel, MST_MESSAGE.PANEL_NAME_DICT[APP_DEFINE.PANEL_ID.EVENT_EXCHANGE]);
        _eventSubTutorialModel = new EventSubTutorialModel(eventId, APP_DEFINE.EVENT.PANEL_ID.EXCHANGE);
        #region ScrollViewの現在ページ数計算処理
        var screenManager = AppMgrs.screen;
        var screenSize = screenManager.ManualSize;
        // Compares the screen's aspect ratio with the minimum content aspect ratio. For example,
        // with rootRate 1.2 and centerValue 1.0, sizePerPage is 0.8333, which is floored to 0.83
        // and stored. When rootRate is 1 or less, the value is not reduced and centerValue stays
        // unchanged.
        var screenRate = screenSize.x / screenSize.y;
        var contentSize = APP_DEFINE.SCREEN.CONTENT_MIN;
        var contentRate = contentSize.x / contentSize.y;
        var rootRate = screenRate / contentRate;
        var sizePerPage = uiCenterOnChild.centerValue / rootRate;
        if (uiCenterOnChild.centerValue > sizePerPage)
        {
            sizePerPage = Mathf.FloorToInt(sizePerPage * 100) / 100f;
            uiCenterOnChild.centerValue = sizePerPage;
        }
        #endregion

        // The panel is only marked prepared once this request succeeds and ResourceDownLoad has
        // queued its images. Errors go to ApiErrorViewApper.
        ApiGetEventItemData();
    }

    protected override void SetSubTutorialList()
    {
        // Uses _eventSubTutorialModel, which is null until ViewActionPrep has created it.
        subTutorialList = _eventSubTutorialModel.GetSubTutorialList(101);
    }

    protected override void ViewActionWillApper()
    {
        // Rebuilds both grids from the stored data every time the panel appears.
        Init();
        ViewDidApper();
    }

    public override void OnBack()
    {
        var panelDispOpt = this.panelDispOpt as EventExchangePanelDisplayOption;
        // An explicit back page and panel in the option take priority, and both must be non-NONE
        // for the jump. Otherwise the callback runs if one exists, else the default back.
        if (panelDispOpt.BackPageId != APP_DEFINE.PAGE_ID.NONE
          && panelDispOpt.BackPanelId != APP_DEFINE.PANEL_ID.NONE)
        {
            AppMgrs.scene.Next(panelDispOpt.BackPageId, null,
                               panelDispOpt.BackPanelId, null, true);
            return;
        }

        if (panelDispOpt == null || panelDispOpt.onBackPanelAction == null)
        {
            base.OnBack();
            return;
        }

        panelDispOpt.onBackPanelAction.Invoke();
    }

    //ヘルプボタン
    public void OnHelpButton()
    {
        ViewSubTutorial();
    }

    #endregion

    #region API
    private void ApiGetEventItemData()
    {

        var requestDataDict = new Dictionary<object, object>()
        {
             { "event_id", eventId }
        };

        var access = new ApiAccess(
            "event/exchange/list/index",
            requestDataDict,
            ApiSuccessGetEventItemData,
            ApiErrorViewApper);
        AppMgrs.access.AccessSet(access);
    }

    private void ApiSuccessGetEventItemData(Access access, AppData resultData)
    {
        // Each section of the response is optional, and a missing key leaves that cache untouched.
        var action = resultData["action"];
        if (action.ContainsKey("user_event_item"))
        {
            Cache.user.SetEventItemData(action["user_event_item"]);
        }
        if (action.ContainsKey("user_item"))
        {
            Cache.user.SetUseItemData(action["user_item"]);
        }
        if (action.ContainsKey("user_event_point"))
        {
            Cache.user.SetHallCoin(action["user_event_point"]);
        }
        if (action.ContainsKey("user_exchange_data"))
        {
            // Keys arrive as strings, and non-numeric keys are skipped. An ID that is already
            // present keeps its existing count, so the first value stored wins.
            foreach (KeyValuePair<object, object> exchangeId in action["user_exchange_data"])
            {
                int exchangeItemId;
                if (!int.TryParse((string)exchangeId.Key, out exchangeItemId))
                {
                    continue;
                }

                int exchangeCount = (AppData)exchangeId.Value;
                if (!dicExchangeCount.ContainsKey(exchangeItemId))
                {
                    dicExchangeCount.Add(exchangeItemId, exchangeCount);
                }
            }
        }
        if (action.ContainsKey("user_all_item"))
        {
            AppData userAllHasData = action["user_all_item"];
            foreach (KeyValuePair<object, object> item in userAllHasData)
            {
                int itemId;
                if (!int.TryParse((string)item.Key, out itemId))
                {
                    continue;
                }
                int hasCount;
                AppData itemCountData = (AppData)item.Value;
                // Both the key and the count must parse as integers, or the entry is skipped.
                if (!int.TryParse((string)itemCountData, out hasCount))
                {
                    continue;
                }

                // Dictionary.Add throws ArgumentException if this ID is already stored.
                dicUserHaveItem.Add(itemId, hasCount);
            }
        }

        ResourceDownLoad();
    }

    /// <summary>
    /// リソースのダウンロード設定
    /// </summary>
    private void ResourceDownLoad()
    {
        // Queues the background, each entry's reward image and every required item's image,
        // grouped by drop type. ViewPreped is then called right after the queuing.
        PreDownloader.AddImage(getExchangeBgImageName());
        foreach (var item in Cache.mst.exchangeItem[eventId])
        {
            PreDownloader.AddItemImage(item.Value.getItemType, item.Value.getItemId);
            foreach (var drop in item.Value.needItemData)
            {
                var dropData = drop.Key;
                foreach (var needItem in drop.Value)
                {
                    // The drop type of the required item is passed as the third argument.
                    PreDownloader.AddItemImage(0, needItem.Value.itemId, dropData);
                }
            }
        }
        ViewPreped();
    }
    #endregion

    #region 初期化処理
    /// <summary>
    /// 交換アイテムの背景(付属の背景が設定されていなければデフォルトの背景画像)を設定
    /// </summary>
    private string getExchangeBgImageName()
    {
        var setImageId = Cache.mst.mstEventData[eventId].exchangeBackImage;
        // A nonzero exchangeBackImage is formatted into the custom background name. A value of
        // zero falls back to the default exchange background.
        if (setImageId != 0)
        {
            return string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EXCHANGE_CUSTOM_BG], setImageId.ToString());
        }
        return APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EXCHANGE_BG];
    }

    /// <summary>
    /// 画面初期化
    /// </summary>
    private void Init()
    {
        if (backGroundImage != null)
        {
            backGroundImage.LoadImageName(getExchangeBgImageName());
        }
        CreateUserItem();
        CreateList();
    }

    private void CreateList()
    {
        var ExchangeItemV = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.EVENT.EVENT_EXCHANGE_ITEM_DATA_VIEW);
        // Seeded by the first entry in sorted order whatever its date. It then moves to any later
        // entry whose openDate is not after now and is later than the current pick. Example: with
        // entries sorted as day 3, day 1 and day 10, and now being day 5, the pick stays day 3. If
        // the list is empty it stays null, and the ID lookup on it throws.
        MstEventExchangeItemData openableMaxIdItem = null;
        var dicItems = Cache.mst.GetExchangeItem(eventId);
        // Clears the old views first, so repeated Init calls do not duplicate rows.
        UtilComponent.DestroyChildren(gridExchangeItem.transform);
        dispViewList.Clear();
        dispList = new List<MstEventExchangeItemData>(dicItems.Values);
        dispList.Sort(ExchangeItemComparison);

        foreach (var item in dispList)
        {
            var itemV = ObjectManager.Instantiate(ExchangeItemV, gridExchangeItem.transform);
            var dataView = itemV.GetComponent<EventExchangeItemDataView>();
            var exchangeCount = GetExchangeCount(item.id);
            var userHave = GetUserHaveItem(item.id);
            // ChangeUserItemCount is handed to each row as its exchange callback.
            dataView.Init(item, exchangeCount, userHave, ChangeUserItemCount);
            dataView.ViewWillApper();
            
            if (openableMaxIdItem == null || (item.openDate <= AppDateTime.Now && item.openDate > openableMaxIdItem.openDate))
            {
                openableMaxIdItem = item;
            }
            dispViewList.Add(dataView);
        }
        
        Cache.kvsUser.SetExchangeItemId(eventId, openableMaxIdItem.id);
        
        // Asks the grid to lay out its children on its next update.
        gridExchangeItem.repositionNow = true;
    }

    /// <summary>
    /// Entries with exactly zero exchanges left go last, and the rest sort by ascending ID.
    /// Unlimited entries count as int.MaxValue remaining, so they never sink. Example: A (id 5, max
    /// 3, used 3) has 0 left and B (id 8, unlimited) has some left, so B comes first. A negative
    /// remainder does not count as zero.
    /// </summary>
    private int ExchangeItemComparison(MstEventExchangeItemData a, MstEventExchangeItemData b)
    {
        var aRemainingCount = a.isUnlimited ? int.MaxValue : a.maxExchangeCount - GetExchangeCount(a.id);
        var bRemainingCount = b.isUnlimited ? int.MaxValue : b.maxExchangeCount - GetExchangeCount(b.id);
        
        if (aRemainingCount == 0 && bRemainingCount != 0)
        {
            return 1;
        }

        if (aRemainingCount != 0 && bRemainingCount == 0)
        {
            return -1;
        }

        return a.id - b.id;
    }
    
    /// <summary>
    /// ユーザーの持ちアイテムの作成
    /// </summary>
    private void CreateUserItem()
    {
        // Removes the previous strip before rebuilding it from the current cache.
        UtilComponent.DestroyChildren(gridUserItem.gameObject);

        //ユーザーの持ちアイテムを設定
        int userItemIndex = 0;
        Dictionary<APP_DEFINE.DROP_TYPE, Dictionary<int, int>> dicUserItemsHaving = GetPossessionItem();
        // Drop types appear in the order given by EVENT_EXCHANGE_TYPE_ORDER. A type missing from
        // that order is not shown, and an ordered type with no required items is skipped.
        for (int i = 0; APP_DEFINE.EVENT.EVENT_EXCHANGE_TYPE_ORDER.Count > i; i++)
        {
            var itemType = APP_DEFINE.EVENT.EVENT_EXCHANGE_TYPE_ORDER[i];
            if (!dicUserItemsHaving.ContainsKey(itemType)) continue;

            foreach (var haveItem in dicUserItemsHaving[itemType])
            {
                userItemIndex++;
                // Each row is cloned from the template object.
                var itemV = UtilComponent.CopyGameObject(baseUserItemDataView, gridUserItem.transform);
                var userItemDataView = itemV.GetComponent<EventUserItemDataView>();
                userItemDataView.InitUserItem(itemType, haveItem.Key, haveItem.Value);
                userItemDataView.ViewWillApper();
            }
        }

        gridUserItem.Reposition();
    }

    /// <summary>
    /// ユーザーの持っているアイテムの取得
    /// </summary>
    private Dictionary<APP_DEFINE.DROP_TYPE, Dictionary<int, int>> GetPossessionItem()
    {
        //交換所から必要なアイテムをリスト化
        var needItemKindList = new Dictionary<APP_DEFINE.DROP_TYPE, List<int>>();
        // Collects the distinct required item IDs for each drop type across all of this event's
        // entries.
        foreach (var item in Cache.mst.exchangeItem[eventId])
        {
            foreach (var needDrop in item.Value.needItemData)
            {
                var dropType = needDrop.Key;
                if (!needItemKindList.ContainsKey(dropType))
                {
                    needItemKindList.Add(dropType, new List<int>());
                }
                foreach (var needItem in needDrop.Value)
                {
                    if (!needItemKindList[dropType].Contains(needItem.Key))
                    {
                        needItemKindList[dropType].Add(needItem.Key);
                    }
                };
            }
        }

        //リストに記載されているアイテムをユーザーが所持している数を持ってくる
        Dictionary<APP_DEFINE.DROP_TYPE, Dictionary<int, int>> dicUserItemsHaving = new Dictionary<APP_DEFINE.DROP_TYPE, Dictionary<int, int>>();
        foreach (var neededDropItems in needItemKindList)
        {
            var dropType = neededDropItems.Key;
            if (!dicUserItemsHaving.ContainsKey(dropType))
            {
                dicUserItemsHaving.Add(dropType, new Dictionary<int, int>());
            }
            var needItemList = neededDropItems.Value;
            // Sorting makes the strip list items by ascending ID within each type.
            needItemList.Sort();
            for (int j = 0; j < needItemList.Count; j++)
            {
                var itemId = needItemList[j];
                var havingItemCount = 0;
                // Event items and use items count 0 when not held. Hall coin ignores the item ID
                // and reports the single stock. Any other drop type stays 0.
                switch (dropType)
                {
                    case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
                        if (Cache.user.eventItemHaving.ContainsKey(itemId))
                        {
                            havingItemCount = Cache.user.eventItemHaving[itemId].itemCount;
                        }
                        break;
                    case APP_DEFINE.DROP_TYPE.ITEM:
                        if (Cache.user.useItemHaving.ContainsKey(itemId))
                        {
                            havingItemCount = Cache.user.useItemHaving[itemId].itemCount;
                        }
                        break;
                    case APP_DEFINE.DROP_TYPE.HALL_COIN:
                        havingItemCount = Cache.user.stockHallCoin;
                        break;
                }
                dicUserItemsHaving[dropType].Add(itemId, havingItemCount);
            }
        }

        return dicUserItemsHaving;
    }
    #endregion


    #region exchange処理
    /// <summary>
    /// exchange button選択時
    /// </summary>
    private void ChangeUserItemCount(MstEventExchangeItemData exchangeItemData,  int count)
    {
        // A second exchange is ignored while one is being applied. ProcessIncrement and
        // ProcessDecrement bracket the work.
        if (isProcess) return;
        ProcessIncrement();
        //交換に必要なアイテムの増減処理
        foreach(var needItem in exchangeItemData.needItemData)
        {
            var dropType = needItem.Key;
            foreach (var needAssets in needItem.Value.Values)
            {
                switch (dropType)
                {
                    case APP_DEFINE.DROP_TYPE.ITEM:
                        // Subtracts count times the per-unit quantity, so 30 held minus 2
                        // exchanges at 5 each writes 20. The indexer expects the item to be in the
                        // cache already.
                        var itemCount = Cache.user.useItemHaving[needAssets.itemId].itemCount - count * needAssets.itemQuantity;
                        Cache.user.SetUseItemData(needAssets.itemId, itemCount);
                        break;
                    case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
                        itemCount = Cache.user.eventItemHaving[needAssets.itemId].itemCount - count * needAssets.itemQuantity;
                        Cache.user.SetEventItemData(needAssets.itemId, itemCount);
                        break;
                    case APP_DEFINE.DROP_TYPE.HALL_COIN:
                        itemCount = Cache.user.stockHallCoin - count * needAssets.itemQuantity;
                        Cache.user.SetHallCoin(itemCount);
                        break;
                }
            }
        }

        //交換所で入手できるアイテムの増減
        var exchangeItemDatas = Cache.mst.GetExchangeItem(eventId);
        foreach (var eventExchangeItem in exchangeItemDatas)
        {
            if (dicUserHaveItem.ContainsKey(eventExchangeItem.Key))
            {
                if (eventExchangeItem.Value.getItemId == exchangeItemData.itemList[0].itemId
                    && eventExchangeItem.Value.getItemType == exchangeItemData.itemList[0].itemType)
                {
                    dicUserHaveItem[eventExchangeItem.Key] -= exchangeItemData.itemList[0].itemQuantity * count;
                }

                if (eventExchangeItem.Value.id == exchangeItemData.id && eventExchangeItem.Value.directFlg)
                {
                    dicUserHaveItem[eventExchangeItem.Value.id] += exchangeItemData.getItemCount * count;
                }
            }
        }

        // The first exchange of an entry adds a key, and later ones add to it.
        if (dicExchangeCount.ContainsKey(exchangeItemData.id))
        {
            dicExchangeCount[exchangeItemData.id] += count;
        }
        else
        {
            dicExchangeCount.Add(exchangeItemData.id, count);
        }

        //所持数が変わったものに入替
        CreateUserItem();

        // Re-sorting can move an entry that just ran out to the end. The existing views are
        // refilled by index rather than reordered.
        dispList.Sort(ExchangeItemComparison);
        for (var index = 0; index < dispList.Count; index++)
        {
            var item = dispList[index];
            dispViewList[index].ViewUpdate(item, GetExchangeCount(item.id), GetUserHaveItem(item.id));
        }

        ProcessDecrement();
    }
    #endregion

    /// <summary>
    /// チュートリアルをみたかチェック
    /// </summary>
    protected override void CallSubTutorial()
    {
        // Nothing is shown once the model reports the tutorial as seen. Otherwise the seen state
        // is saved before showing it.
        if (_eventSubTutorialModel.IsLookedTargetEvent() == true) return;

        subTutorialObjects = new List<GameObject>();
        _eventSubTutorialModel.SaveSubTutorialData();
        ViewSubTutorial();
    }

    /// <summary>
    /// チュートリアルをみる
    /// </summary>
    protected void ViewSubTutorial()
    {
        // An empty list shows nothing, and playback otherwise starts from the first page.
        if (subTutorialList.Count == 0) return;

        this.subTutorialIndex = 0;
        LoadSubTutorialItem();
    }
}
