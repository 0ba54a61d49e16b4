/*
 * Describes one event's sub-tutorials, identified by event id, event type and panel id, and reads
 * the matching data from the master and user caches. GetAllEventSubTutorialResoucrce collects the
 * files that every panel of the event needs. GetSubTutorialList picks the automatic entries for
 * one panel and one display timing. IsLookedTargetEvent reads the seen flag and
 * SaveSubTutorialData sets it, both for the same three-part key.
 */
using System.Collections.Generic;
using Rabbit.Data;

namespace Rabbit.Model
{
    /// <summary>
    /// イベントサブチュートリアルの情報を管理するクラス
    /// </summary>
    public class EventSubTutorialModel : IEventSubTutorialModel
    {
        public EventSubTutorialModel(int eventId, APP_DEFINE.EVENT.PANEL_ID eventPanelId = APP_DEFINE.EVENT.PANEL_ID.NONE)
        {
            this.EventId = eventId;
            this.EventPanelId = eventPanelId;

            // When the master has no such event, EventType keeps its default value.
            MstEventData eventData = Cache.mst.GetEventData(eventId);
            if (eventData != null)
            {
                this.EventType = eventData.eventType;
            }
        }

        /// <summary>
        /// Takes the event type as an argument, so no master lookup happens.
        /// </summary>
        public EventSubTutorialModel(int eventId, APP_DEFINE.EVENT.EVENT_TYPE eventType, APP_DEFINE.EVENT.PANEL_ID eventPanelId = APP_DEFINE.EVENT.PANEL_ID.NONE)
        {
            this.EventId = eventId;
            EventType = eventType;
            EventPanelId = eventPanelId;
        }

        // イベントID
        public int EventId { get; set; }
        // イベントパネルID
        public APP_DEFINE.EVENT.PANEL_ID EventPanelId { get; set; }
        // イベントタイプ
        public APP_DEFINE.EVENT.EVENT_TYPE EventType { get; set; }

        /// <summary>
        /// イベントに紐づく全てのイベントサブチュートリアルのリソースデータを取得する
        /// </summary>
        public List<IEventResourceData> GetAllEventSubTutorialResoucrce()
        {
            List<IEventResourceData> list = new List<IEventResourceData>();
            // An event with no sub-tutorial data gives an empty list instead of failing.
            if (Cache.mst.eventSubTutorialData.ContainsKey(EventId) == false)
                return list;

            IDictionary<APP_DEFINE.EVENT.PANEL_ID, List<MstEventSubTutorialData>> subTutorialDataDict = Cache.mst.eventSubTutorialData[EventId];
            foreach (List<MstEventSubTutorialData> subTutorialDataList in subTutorialDataDict.Values)
            {
                for (int i = 0; i < subTutorialDataList.Count; i++)
                {
                    MstEventSubTutorialData subTutorialData = subTutorialDataList[i];
                    // The three image types add their file path as a TUTORIAL resource, and a talk
                    // modal adds its actor id as CPK text. Other types add nothing.
                    switch (subTutorialData.subTutorialType)
                    {
                        case APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_PAGE_LAYER:
                        case APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_MODAL_LAYER:
                        case APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL:
                            list.Add(new EventResourceData(EVENT_RESOURCE_TYPE.TUTORIAL, subTutorialData.filePath));
                            break;

                        case APP_DEFINE.SUB_TUTORIAL.TYPE.TALK_MODAL:
                            list.Add(new EventResourceData(EVENT_RESOURCE_TYPE.CPK, subTutorialData.actorId.ToString()));
                            break;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 対象のイベントサブチュートリアルが表示済みかどうかを返す
        /// </summary>
        public bool IsLookedTargetEvent()
        {
            return Cache.kvsUser.IsLookedEventPanel(this.EventId, this.EventType, this.EventPanelId);
        }

        /// <summary>
        /// サブチュートリアルのリストデータを返す
        /// 未指定の場合は表示タイミングが0のものが対象となる
        /// </summary>
        public List<MstSubTutorialData> GetSubTutorialList(int displayTiming=0)
        {
            List<MstSubTutorialData> subTutorialDataList = new List<MstSubTutorialData>();
            List<MstEventSubTutorialData> eventSubTutorialDataList = Cache.mst.GetEventSubTutorialData(
                EventId, EventType, EventPanelId, 0);
            foreach (var subTutorialData in eventSubTutorialDataList)
            {
                // Keeps only entries flagged as automatic whose timing equals the argument.
                // Example: with the default 0, an automatic entry with timing 1 is skipped.
                if ((subTutorialData.isAuto) && (subTutorialData.displayTiming == displayTiming))
                {
                    // The event-specific row is stored in the list as its MstSubTutorialData base
                    // type.
                    subTutorialDataList.Add(subTutorialData);
                }
            }

            return subTutorialDataList;
        }

        /// <summary>
        /// 対象のイベントサブチュートリアルを表示済みにする
        /// </summary>
        public void SaveSubTutorialData()
        {
            // Works with IsLookedTargetEvent: both pass the same id, type and panel to the user
            // store.
            Cache.kvsUser.SetEventPanelLooked(EventId, EventType, EventPanelId);
        }
    }
}
