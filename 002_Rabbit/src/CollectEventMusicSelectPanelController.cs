/*
 * Runs the stage-select screen of a collect event. It asks the server for the event's stage list,
 * fills the user caches from the reply and then starts resource loading. The reply's date_count is
 * kept in dateCount, which is passed to every stage-group view and is part of the key for looking
 * up collect data. When a stage is chosen, the panel shows either the consumed-item count or the
 * stage's drop items. The held-item count worked out there is what OnPushNextPage checks before
 * setting up the live and moving on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectEventMusicSelectPanelController : EventMusicSelectPanelControllerBase {
    /// <summary>
    /// Format for the held-item label; with eventItemHaving = 5 it renders "×5".
    /// </summary>
    public string formatEventItemHaving = "×{0}";

    public GameImageView eventItemViewMain;
    public GameImageView eventItemViewSub1;
    public GameImageView eventItemViewSub2;

    /// <summary>
    /// Read from date_count in each stage-list reply. It is the middle key, after event id and
    /// before stage group id, for GetEventCollectData lookups.
    /// </summary>
    private int dateCount;
    /// <summary>
    /// Written by DisplayChangedStage only for item-consuming challenge stages, and read by
    /// OnPushNextPage to check the item cost.
    /// </summary>
    private int eventItemHaving;

    public UILabel lblEventItemHaving;
    public UILabel lblHaveCount;
    public UILabel lblGoodsCount;

    public GameObject consumeItemRoot;
    public GameObject consumeHPRoot;
    public EventItemDataView[] eventItemDataViews;

    /// <summary>
    /// Story ids to announce. Replies append to it, and it is emptied only by the completion
    /// callback passed to ShowOpenStoryModal.
    /// </summary>
    private List<int> openStoryIds = new List<int>();

    protected override void ViewActionPrep()
    {
        // Both count captions are set before the base preparation runs.
        UtilComponent.SetLabel(lblHaveCount, MESSAGE_DEFINE.EVENT.ITEM_HAVE_COUNT);
        UtilComponent.SetLabel(lblGoodsCount, MESSAGE_DEFINE.EVENT.GOODS_HAVE_COUNT);
        base.ViewActionPrep();
    }

    protected override void ApiGetStageData()
    {
        IDictionary<object, object> param;
        param = new Dictionary<object, object>() {
                    { "event_id", eventDispOpt.eventId },
                };

        string path = string.Format("event/{0}/stage/list", eventDispOpt.eventId);

        // The success callback fills the caches, and the last two callbacks handle error display
        // and failure.
        ApiAccess api = new ApiAccess(
            path,
            param,
            ApiSuccessGetStageData,
            true,
            ApiErrorViewApper,
            ApiErrorGetStageData
        );
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    protected override void ApiSuccessGetStageData(ServerAccess access, AppData resultData)
    {
        // unlocked_stage_ids is read without a presence check, so the response must always
        // carry it.
        AppData data = resultData["action"];
        AppData idList = resultData["action"]["unlocked_stage_ids"];
        
        // date_count is cast without a presence check, so the reply must include it.
        dateCount = (int)data["date_count"];

        if (data.ContainsKey("user_data"))
        {
            Cache.user.SetUserEventStageData(data["user_data"]["user_stage"]);
        }

        if (data.ContainsKey("event_item_data"))
        {
            Cache.user.SetEventItemData(data["event_item_data"], true);
        }

        // Challenge counts are reset first, so that a reply without challenge_clear_counts leaves
        // no counts from an earlier reply behind.
        Cache.user.ResetUserChallengeData();
        if (data.ContainsKey("user_data") && data["user_data"].ContainsKey("challenge_clear_counts"))
        {
            Cache.user.SetUserChallengeData(data["user_data"]["challenge_clear_counts"]);
        }

        // A fresh list replaces the previous unlocked ids instead of adding to them.
        unloackedStageIds = new List<int>();

        foreach (AppData unlockedStageId in idList)
        {
            unloackedStageIds.Add((int)unlockedStageId);
        }

        if (data.ContainsKey("unlock_story_ids"))
        {
            foreach (AppData unlockStoryId in data["unlock_story_ids"])
            {
                openStoryIds.Add((int)unlockStoryId);
            }
        }

        // Resource download starts only after every cache above has been filled.
        ResourseDownLoad();
    }

    protected override void ViewActionDidApper()
    {
        if (openStoryIds.Count > 0)
        {
            // Passing Clear as the completion callback empties the list after the modal, so the
            // same stories are not shown again on a later appearance.
            ShowOpenStoryModal(openStoryIds, 0, openStoryIds.Clear);
        }
        base.ViewActionDidApper();
    }

    protected override void MakeMusicSelectDataView(ref StageGroupDataView dataView, int groupId, List<MstStageData> stageList)
    {
        // dataView must be an EventStageGroupDataView, because the as-cast result is used without
        // a null check.
        MstStageGroupData groutData = GetStageGroupData(groupId);
        (dataView as EventStageGroupDataView).SetDateCount(dateCount);
        dataView.InitStageGroupDataView(
            groutData as MstEventStageGroupData,
            stageList,
            1,
            null,
            false
            );

        // The view is prepared but left inactive, unlike the target view, which is activated.
        dataView.ViewWillApper(null);
        dataView.ActivateDataView(false);
    }

    protected override void InitTargetStageGroupDataView(MstStageGroupData stageGroupData)
    {
        (targetStageGroupDataView as EventStageGroupDataView).SetDateCount(dateCount);
        // The stage list comes from unlockedStageDict, so the selected group id must be a key
        // there.
        targetStageGroupDataView.InitStageGroupDataView(
            stageGroupData,
            unlockedStageDict[stageGroupData.stage_group_id],
            1,
            null,
            false
            );

        targetStageGroupDataView.ActivateDataView(true);
    }

    protected override void UpdateTargetDataview(MstStageGroupData selectStageGroupData, List<MstStageData> unlockedStages, int difficult, System.Func<MstStageData, bool> changeDifficult)
    { 
        // With no selection, the view is not re-initialised, but ViewWillApper still runs on it.
        if (selectStageGroupData != null)
        {
            // デイリーのdateカウント
            (stageGroupDataView as EventStageGroupDataView).SetDateCount(dateCount);

            stageGroupDataView.InitSageSelect(
                        selectStageGroupData,
                        unlockedStages,
                        changeDifficult,
                        difficult,
                        null,
                        1
                    );
            preSelectStageGroupID = selectStageGroupData.stage_group_id;
        }
        stageGroupDataView.ViewWillApper(null);
    }

    protected override void ChangeAttribute(MstStageGroupData stageGroup)
    {

        // Collect data depends on event, current date count and group. When none exists, the
        // attribute view keeps its current rates.
        MstEventCollectData eventCollectData = Cache.mst.GetEventCollectData(eventDispOpt.eventId, dateCount, stageGroup.stage_group_id);

        if (eventCollectData != null)
        {
            // RED maps to (1,0,0), BLUE to (0,1,0) and GREEN to (0,0,1). Any other attribute
            // leaves the rates as they were.
            switch (eventCollectData.mainAttribute)
            {
                case OtoAttribute.ATTRIB.RED:
                    attributeDataView.SetRGBRate(1, 0, 0);
                    break;
                case OtoAttribute.ATTRIB.BLUE:
                    attributeDataView.SetRGBRate(0, 1, 0);
                    break;
                case OtoAttribute.ATTRIB.GREEN:
                    attributeDataView.SetRGBRate(0, 0, 1);
                    break;
            }

        }
    }
    protected override void DisplayChangedStage(MstStageData stageData)
    {
        // Stages shown here are expected to be MstEventStageData, since the cast result is
        // dereferenced directly.
        MstEventStageData mstEventStageData = stageData as MstEventStageData;

        MstEventCollectData eventCollectData = Cache.mst.GetEventCollectData(
        mstEventStageData.eventId,
        dateCount,
        mstEventStageData.stage_group_id);

        if (eventCollectData == null)
        {
            return;
        }

        // A stage counts as a challenge battle when its stage id is a key in the challenge master.
        bool challengeBtlFlg = Cache.mst.eventChallengeData.ContainsKey(mstEventStageData.stage_id);

        // The item panel is shown only when the stage both consumes items and is a challenge
        // stage. Every other stage shows the HP panel and its drops.
        if (mstEventStageData.isConsumeItem && (challengeBtlFlg != false))
        {
            UtilComponent.SetActive(consumeItemRoot, true);
            UtilComponent.SetActive(consumeHPRoot, false);

            // Reset to 0 so that an item the user has never held reads as zero.
            eventItemHaving = 0;
            if (Cache.user.eventItemHaving.ContainsKey(eventCollectData.lostItemId))
            {
                eventItemHaving = Cache.user.eventItemHaving[eventCollectData.lostItemId].itemCount;
            }
            
            // USE_ITEM_RED is the default image for any attribute that none of the three cases
            // matches.
            var targetMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_RED;
            switch (eventCollectData.mainAttribute)
            {
                case OtoAttribute.ATTRIB.RED:
                    targetMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_RED;
                    break;
                case OtoAttribute.ATTRIB.BLUE:
                    targetMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_BLUE;
                    break;
                case OtoAttribute.ATTRIB.GREEN:
                    targetMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_GREEN;
                    break;
            }

            // The chosen image-path template is filled with the event id.
            eventItemViewMain.LoadImageName(
                string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[targetMain], mstEventStageData.eventId));

            UtilComponent.SetLabel(lblEventItemHaving, string.Format(formatEventItemHaving, eventItemHaving));
        }
        else
        {
            UtilComponent.SetActive(consumeItemRoot, false);
            UtilComponent.SetActive(consumeHPRoot, true);

            MstEventStageRatioData dropItem = Cache.mst.GetEventStageRatioData(mstEventStageData.eventId, mstEventStageData.stage_id);

            // Views are filled in drop-list order. For example, with 3 views and 2 drops, views 0
            // and 1 are shown and view 2 is hidden.
            for (int i = 0; i < eventItemDataViews.Length; i++)
            {

                if (i < dropItem.dropItemDataList.Count)
                {
                    UtilComponent.SetActive(eventItemDataViews[i], true);

                    EventDropItemData item = dropItem.dropItemDataList[i];
                    int itemId = item.dropItemId;
                    // Renames the view's GameObject to "item" followed by the drop item id.
                    eventItemDataViews[i].name = "item" + itemId;
                    
                    if (Cache.user.eventItemHaving.ContainsKey(itemId))
                    {
                        eventItemDataViews[i].InitEvnetItemData(
                        Cache.mst.eventItem[itemId],
                        Cache.user.eventItemHaving[itemId]
                        );
                    }
                    else
                    {
                        // A null user entry is passed when the user holds none of this item.
                        eventItemDataViews[i].InitEvnetItemData(
                        Cache.mst.eventItem[itemId],
                        null
                        );
                    }

                }
                else
                {
                    UtilComponent.SetActive(eventItemDataViews[i], false);
                }
            }
        }
    }

    public override void OnPushNextPage()
    {
        // Returns while another process is running.
        if (IsProcess(true, true, true, true))
        {
            return;
        }

        if (!CheckOpen())
        {
            // When CheckOpen fails, the update modal is shown instead of starting.
            ShowUpdateModal();
            return;

        }

        if (Cache.user.CheckOverCharaCount())
        {
            return;
        }

        MstEventStageData stageData = GetSelectStageData() as MstEventStageData;
        if (stageData != null)
        {
            // firstStageData is recorded before the cost checks, so it holds this stage even when
            // a check below returns.
            firstStageData = stageData;
            //スタミナ持ってるかチェック
            if (stageData.isConsumeItem)
            {
                // アイテムの数が足りるかどうか
                if (stageData.lostItemCount * costRatio > eventItemHaving) // ライブ開始時
                {
                    // Raised when lostItemCount × costRatio exceeds eventItemHaving. For example,
                    // a cost of 3 at ratio 2 needs 6 items, so holding 5 shows this dialog.
                    DialogManager.Show<MessageDialogController>(false)
                            .SetTitle(MST_MESSAGE.LIVE.NOT_ENOUGH_TITLE)
                            .SetMessage(MESSAGE_DEFINE.EVENT.NOT_ENOUGH_EVENT_ITEM);
                    return;
                }
            }
            else
            {
                // HP stages need lost_hp × costRatio HP, and this method returns without a dialog
                // of its own when CheckHp fails.
                if (!Cache.user.param.CheckHp(stageData.lost_hp * costRatio))
                {
                    return;
                }
            }

            // ドロップ情報が無いと生成できないので取っておく
            var data = Cache.mst.GetEventStageRatioData(eventDispOpt.eventId, stageData.stage_id);
            ProcessIncrement();
            // With no boost button, a null ratio is passed to the live setup.
            MstEventCostRatioData ratioData = (this.LiveBoostButton == null) ? null : this.LiveBoostButton.CurrentRatio;
            // The group cast requires the eventStageGroup entry for this stage to be
            // MstEventStageGroupData.
            MusicInterface.Instance.SetCollectEventStageInfo(stageData, (MstEventStageGroupData)Cache.mst.eventStageGroup[stageData.stage_group_id], dateCount, data, ratioData, APP_DEFINE.LIVE.STAGE_KIND.EVENT);

            ProcessDecrement();
            // The page moves on only after the process counter has been decremented again.
            MoveNext();
        }
    }
}
