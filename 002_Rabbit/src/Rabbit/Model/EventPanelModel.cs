/*
 * Serves one event screen, keyed by the event id given at construction. Most methods look up that
 * event's master row and branch on its event type to choose the background loading, the title
 * effect, the BGM and the resource lists. The OnPush methods build display options and move the
 * scene to the next event, the exchange, the story or the gacha panel. GetNextEventID cycles
 * through the currently open events, so the event button steps from one event to the next.
 */
using Rabbit.Data;

namespace Rabbit.Model
{
    /// <summary>
    /// イベント画面共通の情報をモデルで管理する
    /// </summary>
    public class EventPanelModel : IEventPanelModel
    {

        private int _eventID;

        public EventPanelModel(int eventID)
        {
            _eventID = eventID;
        }

        /// <summary>
        /// イベントIDを返す
        /// </summary>
        public int EventID
        {
            get { return _eventID; }
        }

        /// <summary>
        /// イベント背景をアセットバンドル読み込みにするかどうかを返す
        /// </summary>
        public EVENT_BG_LOAD_TYPE GetEventBgLoadType()
        {
            // BINGO, BINGO_STORY, MISSION and TOUR load their background from an asset bundle;
            // every other type uses a picture.
            MstEventData eventData = Cache.mst.mstEventData[EventID];

            switch (eventData.eventType)
            {
                case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
                case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
                case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
                case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
                    return EVENT_BG_LOAD_TYPE.ASSET;
                default:
                    return EVENT_BG_LOAD_TYPE.PICT;
            }
        }

        /// <summary>
        /// タイトルの演出をすべきかどうかを返す
        /// </summary>
        public bool IsPlayTitleEffect()
        {
            MstEventData eventData = Cache.mst.mstEventData[EventID];

            switch (eventData.eventType)
            {
                case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
                case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
                case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
                case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
                case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
                    // LOOP joins the four asset types here. The effect plays only while the user
                    // store reports that this title has not been seen.
                    return Cache.kvsUser.IsLookedEventTitleEffect(EventID, eventData.eventType) == false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// イベントバナーのBGMを再生する
        /// </summary>
        public void PlayEventBgm()
        {
			MstEventData eventData = Cache.mst.mstEventData[EventID];

			// LOOP events leave the current BGM unchanged.
			if (eventData.eventType == APP_DEFINE.EVENT.EVENT_TYPE.LOOP)
				return;

			string eventBGMName = string.Format(APP_DEFINE.EVENT.BGM_NAME, eventData.bgmId);
            AppCriAtomSource source = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM);
            // Comparing cue names keeps a track that is already playing from being restarted.
            if (source.CurrentCueName != eventBGMName)
            {
                AppMgrs.audio.PlayBgm(eventBGMName);
            }
        }

        /// <summary>
        /// 次のイベントIDを取得する
        /// </summary>
        private int GetNextEventID()
        {
            int nextEventID = 0;
            var eventDataList = Cache.mst.GetOpeningEventData();
            // Returns 0 when fewer than two events are open or when this event is not among them.
            if (eventDataList.Count > 1)
            {
                for (int i = 0; i < eventDataList.Count; ++i)
                {
                    if (eventDataList[i].eventId == EventID)
                    {
                        // After the last event the index wraps to the start. Example: open ids [5,
                        // 8, 9] with current 9 give index 0, so the next id is 5.
                        int nextIndex = (i < eventDataList.Count - 1) ? i + 1 : 0;
                        nextEventID = eventDataList[nextIndex].eventId;
                        break;
                    }
                }
            }

            return nextEventID;
        }

        /// <summary>
        /// アセットバンドルのファイル名を取得する
        /// </summary>
        public string GetAssetBandleFileName(EVENT_BUNDLE_TYPE type)
        {
            // A type not listed in the switch gives an empty file name.
            string fileName = string.Empty;
            switch (type)
            {
                case EVENT_BUNDLE_TYPE.TOP:
                    fileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, EventID);
                    break;
                case EVENT_BUNDLE_TYPE.BG:
                    fileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, EventID);
                    break;
                case EVENT_BUNDLE_TYPE.MODAL:
                    fileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, EventID);
                    break;
                case EVENT_BUNDLE_TYPE.STORY:
                    fileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, EventID);
                    break;
            }
            return fileName;
        }

        /// <summary>
        /// イベント中で共通して使われるリソースファイルのリストを作成する
        /// </summary>
        public System.Collections.Generic.List<IEventResourceData> GetEventCommonResourceDataList()
        {
            System.Collections.Generic.List<IEventResourceData> resorceDataList = new System.Collections.Generic.List<IEventResourceData>();

            // イベントカジノのリソース
            // 現状はPICTだけだが、必要になればST同様の処理を行うこと
            var eventItemData = Cache.mst.GetEventItemFromEventId(EventID);
            // Each event item adds its image URL as a PICT resource, and the sub-tutorial
            // resources are appended after these.
            foreach (var i in eventItemData)
            {
                resorceDataList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.PICT, i.Value.imageUrl));
            }

            MstEventData eventData = Cache.mst.mstEventData[EventID];

            // サブチュートリアルリソース
            var eventSubTutorialModel = new EventSubTutorialModel(EventID, eventData.eventType);
            // The event type is passed directly, so the sub-tutorial model does not look it up in
            // the master again.
            resorceDataList.AddRange(eventSubTutorialModel.GetAllEventSubTutorialResoucrce());

            return resorceDataList;
        }

        public void SetCacheEventItemData(AppData appData)
        {
            // The cache is updated only when the response contains the user_event_item key.
            if (appData.ContainsKey("user_event_item"))
            {
                Cache.user.SetEventItemData(appData["user_event_item"], true);
            }
        }

        /// <summary>
        /// イベントボタンを押した際の処理
        /// </summary>
        public void OnPushEventButton()
        {
            // The next id can be 0 when no other event is open, and it is still passed to the
            // display option.
            int nextEventID = GetNextEventID();
            var eventDisplayOption = new EventDisplayOption(nextEventID);
            AppMgrs.scene.Next(eventDisplayOption);
        }

        /// <summary>
        /// 交換を押した際の処理
        /// </summary>
        public void OnPushExchange()
        {
            var eventExchangePanelDisplayOption = new EventExchangePanelDisplayOption(EventID);
            // Passes the current panel's BGM id on to the exchange panel.
            eventExchangePanelDisplayOption.SetBgmID(AppMgrs.page.CurrentPanelOption.BgmId);
            AppMgrs.scene.Next(eventExchangePanelDisplayOption);
        }

        /// <summary>
        /// 特別ストーリーを押した際の処理
        /// </summary>
        public void OnPushSpecialStory()
        {
            var storyPageDisplayOption = new StoryPageDisplayOption();
            // Opens the story page together with chapter selection for a fixed part id.
            AppData data = TreeData.Map;
            data["part_id"] = (TreeData)10002;
            var chapterSelectDisplayOption = new ChapterSelectPanelDisplayOption(data);
            AppMgrs.scene.Next(storyPageDisplayOption, chapterSelectDisplayOption);
        }

        /// <summary>
        /// ガチャを押した際の処理
        /// </summary>
        public void OnPushBoxGacha()
        {
            // バナーとメニューボックスではガチャの開き方が違うため、
            // イベントメニューの場合はパネルを開く
            PanelDisplayOption option = new EventBoxGachaPanelDisplayOption(EventID);
            AppMgrs.scene.Next(option, false);
        }
    }
}
