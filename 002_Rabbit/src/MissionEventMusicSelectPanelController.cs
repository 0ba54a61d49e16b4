/*
 * Drives the music select panel for a mission event. During preparation it sets the held-count
 * label. It then requests the stage list for the event. The success handler stores the user's
 * stage, event item and challenge data in the cache, collects the unlocked stage ids and only then
 * starts the resource download. When the selected stage changes, the drop item views are filled
 * from that stage's ratio data. Pressing next passes several guards, hands the stage, area and
 * cost ratio to MusicInterface and moves to the next page.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MissionEventMusicSelectPanelController : EventMusicSelectPanelControllerBase
{
	public UIGrid eventItemGrid;
	public EventItemDataView[] eventItemDataViews;
	public UILabel lblHaveCount;
	/************************************************************/
	/// <summary>
	/// displayOption経由でのイベント内ミッションマップ表示オプション
	/// </summary>
	protected MissionEventMusicDisplayOption missionStageDispOpt { get { return GetOption<MissionEventMusicDisplayOption>(); } }

	/************************************************************/
	/// <summary>
	/// 表示直前に必要な初期化処理を行う (アニメーションが絡む面倒な処理はOnViewOpeningに回してあげてください)
	/// </summary>
	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblHaveCount, MESSAGE_DEFINE.EVENT.GOODS_HAVE_COUNT);
		base.ViewActionPrep();
	}

	protected override void ApiGetStageData()
	{
		int eventId = eventDispOpt.eventId;
		IDictionary<object, object> param = new Dictionary<object, object>()
			{
				{ "event_id", eventId },
			};

		// The event id goes into both the path and the parameters; for example, event 12 gives
		// "event/12/stage/list".
		string apiPath = string.Format("event/{0}/stage/list", eventId);
		var access = new ApiAccess(apiPath, param, 
			ApiSuccessGetStageData, true, 
			ApiErrorViewApper, ApiErrorGetStageData
		);
		AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	protected override void ApiSuccessGetStageData(ServerAccess access, AppData resultData)
	{
		AppData actionData = resultData["action"];
		// The unlocked ids are read from the response before any key check, so every response must
		// carry action.unlocked_stage_ids.
		AppData ary = resultData["action"]["unlocked_stage_ids"];
		if (actionData.ContainsKey("user_data"))
		{
			Cache.user.SetUserEventStageData(actionData["user_data"]["user_stage"]);
		}

		if (actionData.ContainsKey("event_item_data"))
		{
			Cache.user.SetEventItemData(actionData["event_item_data"], true);
		}

		// The challenge data is cleared first, so a response without challenge_clear_counts leaves
		// the cache empty instead of keeping the old counts.
		Cache.user.ResetUserChallengeData();
		if (actionData.ContainsKey("user_data") && actionData["user_data"].ContainsKey("challenge_clear_counts"))
		{
			Cache.user.SetUserChallengeData(actionData["user_data"]["challenge_clear_counts"]);
		}

		//アンロックしているステージIDを取得
		unloackedStageIds = new List<int>();
		// The unlock list is rebuilt from scratch on each response, with each entry cast to int.
		foreach (AppData ad in ary)
		{
			unloackedStageIds.Add((int)ad);
		}

		//リソースのダウンロード
		ResourseDownLoad();
	}

	protected override void DisplayChangedStage(MstStageData stageData)
	{
		MstEventStageData eventStagedata = stageData as MstEventStageData;
		// If the given stage is null or not an event stage, the stage currently held by
		// MusicInterface is used instead.
		if (eventStagedata == null) eventStagedata = MusicInterface.Instance.mstStageData as MstEventStageData;
		MstEventStageRatioData eventStageRatioData = Cache.mst.GetEventStageRatioData(eventStagedata.eventId, eventStagedata.stage_id);

		// When the stage has no ratio data, every drop view is hidden and no grid reposition
		// follows.
		if (eventStageRatioData == null)
		{
			foreach (EventItemDataView item in eventItemDataViews) 
			{
				UtilComponent.SetActive(item, false);
			}
			return;
		}

		// Views are paired with drops by index. With 3 views and 2 drops, views 0 and 1 are filled
		// and view 2 is hidden; any drops beyond the number of views are not shown.
		for (int i = 0; i < eventItemDataViews.Length; ++i) 
		{
			if (i < eventStageRatioData.dropItemDataList.Count) 
			{
				UtilComponent.SetActive(eventItemDataViews[i], true);
				EventDropItemData drop = eventStageRatioData.dropItemDataList[i];
				int dropId = drop.dropItemId;
				// The GameObject name carries the drop id, for example "item501".
				eventItemDataViews[i].name = "item" + dropId;
				// The held data is passed when the user owns the item, and null when they do not.
				if (Cache.user.eventItemHaving.ContainsKey(dropId))
				{
					eventItemDataViews[i].InitEvnetItemData(Cache.mst.eventItem[dropId], Cache.user.eventItemHaving[dropId]);
				}
				else
				{
					eventItemDataViews[i].InitEvnetItemData(Cache.mst.eventItem[dropId], null);
				}
			}
			else 
			{
				UtilComponent.SetActive(eventItemDataViews[i], false);
			}
		}
		
		// The grid is laid out again because the set of active children may have changed.
		if (eventItemGrid != null)
		{
			eventItemGrid.Reposition();
			eventItemGrid.repositionNow = true;
		}
	}

	public override void OnPushNextPage()
	{
		// The guards run in order: busy, then closed (which shows the update modal), then too many
		// characters, then the HP cost.
		if (IsProcess()) return;
		if (!CheckOpen()) { ShowUpdateModal(); return; }

		// 所持キャラクター数がオーバーしているかチェック
		if (Cache.user.CheckOverCharaCount()) return;
				
		MstEventStageData stageData = GetSelectStageData() as MstEventStageData;
		if (stageData != null)
		{
			// ライブ開始ボタンを押したときのステージを保持する
			firstStageData = stageData;

			//消費ボリュームのチェック
			if(!Cache.user.param.CheckHp(stageData.lost_hp * costRatio))
            {
				return;
            }

			// The process counter stays raised while the stage info is handed over and is lowered
			// before MoveNext.
			ProcessIncrement();
			MstEventStageRatioData eventStageRatioData = Cache.mst.GetEventStageRatioData(stageData.eventId , stageData.stage_id);

			// The area comes from the display option when one is present, and otherwise from
			// MusicInterface.
			int areaId = 0;
			if (missionStageDispOpt != null)
			{
				areaId = missionStageDispOpt.areaId;
			}
			else
			{
				areaId = MusicInterface.Instance.eventMissionAreaId;
			}
			// The boost ratio is null when there is no boost button.
			MstEventCostRatioData costRatioData = LiveBoostButton != null ? LiveBoostButton.CurrentRatio : null;
			MusicInterface.Instance.SetMissionEventStageInfo(stageData, Cache.mst.eventStageGroup[stageData.stage_group_id], areaId, eventStageRatioData, costRatioData, APP_DEFINE.LIVE.STAGE_KIND.EVENT);
			ProcessDecrement();
			MoveNext();
		}
	}
}
