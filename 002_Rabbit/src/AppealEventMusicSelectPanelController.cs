/*
 * Music-select panel for appeal events: it loads the event's stage list, shows the drop items of
 * the chosen stage, and moves on to appeal friend selection. ApiGetStageData requests
 * event/{id}/stage/list. On success, the unlocked stage ids and any user stage and event item data
 * are cached before ResourseDownLoad runs. OnPushNextPage checks the character cap and HP, then
 * hands the stage to MusicInterface and the event page. Backing out during a mission live type
 * first calls unset_user_mission.
 */
using System.Collections.Generic;

public class AppealEventMusicSelectPanelController : EventMusicSelectPanelControllerBase
{
    public UIGrid eventItemGrid;
    /// <summary>
    /// Slots for the stage's drop items: slot i shows drop item i, and slots beyond the drop list
    /// are hidden.
    /// </summary>
    public Rabbit.View.EventItem[] eventItemDatas;

    public override void OnBack()
    {
        if( IsProcess( true, true, true, true ) ){
            return;
        }

        // Mission live types must clear the user mission on the server before leaving; every other
        // type goes back at once.
        bool isUnsetApi = false ;
        APP_DEFINE.EVENT.LIVE_TYPE liveType = MusicInterface.Instance.appealLiveType;
        switch( liveType )
        {
            case APP_DEFINE.EVENT.LIVE_TYPE.ANY_STAGE_MISSION:
            case APP_DEFINE.EVENT.LIVE_TYPE.SPECIFIC_STAGE_MISSION:
                isUnsetApi = true ;
                break;
        }


        if( isUnsetApi == false ){
            AppMgrs.scene.BackPanel() ;
            return ;
        }

        // Here the event id comes from the panel's display option, not from MusicInterface.
        int eventId = this.eventDispOpt.eventId;
        IDictionary<object, object> param = new Dictionary<object, object>(){ { "event_id",eventId }} ;
        string apiPath = string.Format( "event/{0}/top/unset_user_mission",eventId) ;
        ApiAccess api = new ApiAccess( apiPath, param, ApiSuccessUnsetMission ) ;
        AppMgrs.access.AccessSet(api);
    }

    void ApiSuccessUnsetMission( ServerAccess access , AppData resultData )
    {
        AppMgrs.scene.BackPanel() ;
    }

    protected override void ApiGetStageData() {
        int eventId = this.eventDispOpt.eventId;
        IDictionary<object, object> param = new Dictionary<object, object>() { { "event_id", eventId } };
        string apiPath = string.Format("event/{0}/stage/list", eventId);
        // Unlike the unset call, this access registers ApiErrorViewApper and ApiErrorGetStageData
        // as error handlers.
        ApiAccess api = new ApiAccess(apiPath, param, ApiSuccessGetStageData, true, ApiErrorViewApper, ApiErrorGetStageData);
        AppMgrs.access.AccessSet(api);
    }

    protected override void ApiSuccessGetStageData(ServerAccess access, AppData resultData)
    {
        AppData data = resultData["action"];

        AppData unlockedStageIdsData = resultData["action"]["unlocked_stage_ids"];

        // The id list is rebuilt on each response, so ids from an earlier load do not carry over.
        this.unloackedStageIds = new List<int>();

        foreach (AppData unlockedStageId in unlockedStageIdsData)
        {
            this.unloackedStageIds.Add((int)unlockedStageId);
        }

        if (data.ContainsKey("user_data"))
        {
            Cache.user.SetUserEventStageData(data["user_data"]["user_stage"]);
        }

        if (data.ContainsKey("user_event_item"))
        {
            Cache.user.SetEventItemData(data["user_event_item"], true);
        }

        // The resource download starts only after the unlocked ids and caches are updated.
        ResourseDownLoad();
    }

    protected override void DisplayChangedStage(MstStageData stageData)
    {
        MstEventStageData eventStageData = stageData as MstEventStageData;

        // When the stage passed in is not an event stage, the stage held in MusicInterface is used
        // instead.
        if (eventStageData == null) {
            eventStageData = MusicInterface.Instance.mstStageData as MstEventStageData;
        }

        MstEventStageRatioData eventRatios = Cache.mst.GetEventStageRatioData(eventStageData.eventId, eventStageData.stage_id);
        

        // A stage without ratio data has no drops to list, so every slot is hidden.
        if (eventRatios == null) {
            foreach (Rabbit.View.EventItem item in eventItemDatas) {
                UtilComponent.SetActive(item, false);
            }
            return;
        }

        // Example: with three slots and two drop items, slots 0 and 1 show items and slot 2 is
        // hidden.
        for (int i = 0; i < eventItemDatas.Length; i++) {
            if (i < eventRatios.dropItemDataList.Count) {
                UtilComponent.SetActive(eventItemDatas[i], true);

                EventDropItemData eventDropItem = eventRatios.dropItemDataList[i];
                int eventItemId = eventDropItem.dropItemId;

                eventItemDatas[i].name = "item" + eventItemId.ToString();

                // Items the user does not hold still show their image, with a count of 0.
                if (Cache.user.eventItemHaving.ContainsKey(eventItemId)) {
                    eventItemDatas[i].SetTexture(Cache.mst.eventItem[eventItemId].imageUrl);
                    eventItemDatas[i].SetCount(Cache.user.eventItemHaving[eventItemId].itemCount);
                } else {
                    eventItemDatas[i].SetTexture(Cache.mst.eventItem[eventItemId].imageUrl);
                    eventItemDatas[i].SetCount(0);
                }
            } else {
                UtilComponent.SetActive(eventItemDatas[i], false);
            }
        }

        // Reposition lays the grid out again after slots were shown or hidden.
        if (this.eventItemGrid != null) {
            this.eventItemGrid.Reposition();
        }

    }

    public override void OnPushNextPage()
    {
        if (isProcess) {
            return;
        }

        if (CheckOverCharaMax()) {
            ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL, false);
            AppMgrs.scene.ShowModal(modalDispOpt, false);
        }
        else {
            MstEventStageData stageData = GetSelectStageData() as MstEventStageData;
            if (stageData == null) return;

            firstStageData = stageData;

            // Stops without moving on when isLostHpValid rejects the stage's HP cost against the
            // header's current HP.
            if (!UserParamDataView.isLostHpValid(stageData.lost_hp, AppMgrs.scene.headerCtrl.userParamData.getCurrentHp))
            {
                return;
            }

            // The process counter is held while MusicInterface and the event page take the stage
            // data, and released before MoveNext.
            ProcessIncrement();

            MstEventStageRatioData ratioData = Cache.mst.GetEventStageRatioData(stageData.eventId, stageData.stage_id);
            MusicInterface.Instance.SetAppealEventStageInfo(stageData,
                Cache.mst.eventStageGroup[stageData.stage_group_id],
                ratioData,
                APP_DEFINE.LIVE.STAGE_KIND.EVENT);

            EventPageController currentPageCtrl = AppMgrs.page.CurrentPage as EventPageController;
            if (currentPageCtrl != null) {
                currentPageCtrl.InitStageData(stageData, Cache.mst.eventStageGroup[stageData.stage_group_id]);
            }

            ProcessDecrement();

            MoveNext();
        }
    }

    protected override void MoveNext(LiveFriendSelectPanelDisplayOption friendDispOpt = null)
    {
        // The option passed in is ignored; a new appeal friend-select option is always used.
        friendDispOpt = new AppealEventFriendSelectDisplayOption();
        AppMgrs.scene.Next(friendDispOpt, false);
    }
}
