/*
 * Debug modal that gifts event points. It lists master events filtered by event type, lets the
 * user pick one from a popup, and posts that event's id with a point count to the server.
 * ViewActionPrep builds one category toggle per distinct event type and starts with every type in
 * eventTypeFilter. Each toggle calls CreateEventFilter, which flips its type and rebuilds
 * eventData and then the popup. OnGiftPoint finds the event id in eventData by the selected title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class DebugGiftEventPointModalController : ModalController
{
	// プロパティ -------------------------
	// UI -------------------------
    public UIInput inputPoint;
    public UILabel lblSelectBingoEvent;
    public UIPopupList popUpList;
    public UIGrid girdCategory;

    /// <summary>
    /// Maps event title to event id and is rebuilt by CreateEventData from the types in
    /// eventTypeFilter. Titles are the keys, so two filtered events with the same title make Add
    /// throw.
    /// </summary>
    private IDictionary<string, int> eventData = new Dictionary<string, int>();
    public List<string> eventTypeFilter = new List<string>();
	// メソッド -------------------------
	/**
	 * 表示直前の準備
	 */
	override protected void ViewActionPrep()
	{
        foreach (KeyValuePair<int, MstEventData> stuff in Cache.mst.mstEventData)
        {
            string cor = stuff.Value.eventType.ToString();
            // A type's first appearance adds it to the filter and creates its toggle view, so each
            // type gets one view and all types start selected.
            if(!eventTypeFilter.Contains(cor)){
                eventTypeFilter.Add(cor);
                DebugEventCategoryDataView view = PrefabBehaviour.Load<DebugEventCategoryDataView>( PREFAB_PATH.PARTS.DEBUG.DEBUG_EVENT_CATEGORY, girdCategory.transform);
                view.Init(cor, CreateEventFilter);
                view.ViewWillApper();
            }
        }
        girdCategory.Reposition();
        CreateEventData();
		// 準備OKという事で完了の通知を行う。
		ViewPreped();
	}
    private void CreateEventData()
    {
        // Cleared first because every filter change rebuilds the map from scratch.
        eventData.Clear();

        foreach (KeyValuePair<int, MstEventData> stuff in Cache.mst.mstEventData)
        {
            if (eventTypeFilter.Contains(stuff.Value.eventType.ToString()))
            {
                eventData.Add(stuff.Value.title, stuff.Value.eventId);
            }
        }
        CreatePopUpList();
    }
    private void CreatePopUpList()
    {
        UtilComponent.SetLabel(lblSelectBingoEvent, "イベント");
        popUpList.items.Clear();
        List<string> cor = new List<string>(eventData.Keys);
        // The popup lists titles in reverse of the dictionary's enumeration order, and the first
        // of the reversed list becomes the selection. With no titles the popup value is left as it
        // was.
        cor.Reverse();
        foreach (string stuff in cor)
        {
            popUpList.items.Add(stuff);
        }
        if (cor.Count > 0)
        {
            popUpList.value = cor[0];
        }
    }
    /*
	 * ポイントを付与
	 */
    public void OnGiftPoint()
    {
        int point;
        // Accepts only text that parses as an int above zero. For example "50" sends 50, while
        // "0", "-3" or "abc" show the message modal instead.
        if (int.TryParse(inputPoint.value, out point) && point > 0)
        {
            IDictionary<object, object> param = new Dictionary<object, object>();

            // The id is looked up by the label's current text, so that text must be one of the
            // titles in eventData or the indexer throws.
            param.Add("event_id", eventData[lblSelectBingoEvent.text]);
            param.Add("point", int.Parse(inputPoint.value));

            ApiAccess apiAccess = new ApiAccess("test/event/get_point", param, ApiSuccessFreePaidCoin);
            AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
        }
        else
        {
            ModalDisplayOption modalDisplayOption = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
            modalDisplayOption.option["message"] = "付与したいポイントを\n入力してください！";
            AppMgrs.scene.ShowModal(modalDisplayOption);
        }
    }

    private void ApiSuccessFreePaidCoin(Access access, AppData resultData)
    {
        // A successful response closes this modal.
        HideModal(null);
    }

    public void CreateEventFilter(string eventCategory){
		if(eventTypeFilter.Contains(eventCategory)){
			eventTypeFilter.Remove(eventCategory);
		}else{
			eventTypeFilter.Add(eventCategory);
		}
		CreateEventData();
	}
}
