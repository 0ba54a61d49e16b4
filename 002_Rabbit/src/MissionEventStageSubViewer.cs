/*
 * Shows one area of a mission event. After the base Init, it sets the area label and background,
 * dims the live button for a closed event whose area is force-open, resets the button tweens and
 * sets up the area chip list. StartAnim is a coroutine. It waits for the chip animation, may then
 * show the open-story modals one after another, and may move to the event top. Every button
 * handler returns early while isProcess is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rabbit.Utils;
using UnityEngine;

public class MissionEventStageSubViewer : MissionEventSubViewerBase
{
	public UILabel lblAreaNo;
	public UILabel lblMoveMap;
	public GameImageView backGroundImageView;
	public Transform trAreaChipAssetBundleRoot;
	public MissionEventAreaChipListView areaChipListView;
	protected UserEventMissionAreaData viewAreaData;
    [SerializeField]
    private UISprite eventLiveSprite;
    [SerializeField]
    private BoxCollider eventLiveCollider;
    [SerializeField]
    private Color eventLiveShadowColor;

	public string strFormatAreaNo = "{0}";

	/// <summary>
	/// 何処かのAPIとの後処理中か？
	/// </summary>
	public override bool isProcess
	{
		get
		{
			// The view counts as busy while the base is busy, while any API access or asset bundle
			// load runs, or while the chip list is busy.
			if( base.isProcess
			||  AppMgrs.access.isProcess
			||  AppMgrs.assettBndle.IsProcessing)
			{
				return true;
			}

			if( areaChipListView.isProcess ){ return true; }

			return false;
		}
	}

	/************************************************************/
	/// <summary>
	/// 初期化する
	/// </summary>
	public override void Init(int eventId, MissionEventTopApiData apiData = null)
	{
		base.Init(eventId , apiData);

		isPlayAnimation = false;
		// base.Init must run first, because it stores topApiData.
		viewAreaData = topApiData.viewAreaData;

		if (lblMoveMap != null)
		{
			UtilComponent.SetLabel(lblMoveMap, MST_MESSAGE.MISSION_EVENT.SUB_VIEW_MOVE_MAP);
		}

		if (backGroundImageView != null)
		{
			backGroundImageView.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.EVENT_BACK_MAIN], eventId));
		}

        // Once the event's close date has passed and the area is force-open, the end mask is
        // hidden, the live sprite is shaded and its collider is disabled, so it no longer receives
        // touches.
        if(AppDateTime.IsPast(Cache.mst.mstEventData[eventId].closeDate)
            && viewAreaData.mAreaData.isForceOpen)
        {
            eventEndMask.SafeActive(false);
            eventLiveSprite.color = eventLiveShadowColor;
            eventLiveCollider.enabled = false;
        }

		UtilComponent.SetLabel(lblAreaNo, viewAreaData.mAreaData.GetAreaName(strFormatAreaNo));
		InitButtons();

		// Chip taps go straight to OnPushEventLiveBase, not to OnPushEventLive.
		areaChipListView.Init(topApiData, topApiData.viewAreaData, OnPushEventLiveBase);
	}

	/// <summary>
	/// アニメーション開始処理
	/// </summary>
	public IEnumerator StartAnim()
	{
		yield return StartCoroutine(areaChipListView.StartAnim());

		// This branch runs on a first-time area clear when the story dialog is flagged and no move
		// to the event top is pending. It shows the stories, clears them, moves to the event top,
		// resets the flags and ends.
		if (areaChipListView.ShowStoryOpenDialogAfterAreaClearAnimation
		&&	areaChipListView.IsFirstTimeAreaClear &&!areaChipListView.TransitionToEventTop) 
		{
			if (topApiData.openStoryIds.Count > 0) 
			{
				isModalOpen = true;
				// A copy of the list is passed, because openStoryIds is cleared after the modal
				// closes.
				ShowOpenStoryModal(new List<int>(topApiData.openStoryIds), 0, () =>
					{
						isModalOpen = false;
					});
				// This polls once per frame until the modal's callback clears isModalOpen.
				while (isModalOpen) 
				{
					yield return null;
				}
				topApiData.openStoryIds.Clear();
				areaChipListView.MoveEventTopPanel();
				topApiData.ResetClearApiFlg();
				yield break;
			}
		}
		else if (!areaChipListView.TransitionToEventTop && !topApiData.isAllClear)
		{
			if (topApiData.openStoryIds.Count > 0) 
			{
				isModalOpen = true;
				ShowOpenStoryModal(new List<int>(topApiData.openStoryIds), 0, () =>
					{
						isModalOpen = false;
					});
				while (isModalOpen) 
				{
					yield return null;
				}
				// The chip list is replayed only when no page transition is running.
				if (!AppMgrs.page.isProcess)
				{
					PlayableBase playableBase = areaChipListView.GetComponent<PlayableBase>();
					if (playableBase) playableBase.Play();
				}
			}
		}
		
		// Every path that reaches this point resets the clear flags; moving to the event top
		// happens only when everything is cleared.
		if (topApiData.isAllClear) areaChipListView.MoveEventTopPanel();
		topApiData.ResetClearApiFlg();
	}

	/// <summary>
	/// 「報酬一覧（エリア報酬）」モーダル表示処理
	/// </summary>
	public void OnCheckReward()
	{
		if (isProcess) return;
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		DialogManager.Show<MissionEventStageRewardDialogController>()
			.SetData(topApiData.viewAreaData);
	}

	/// <summary>
	/// 「大ボタン」押下処理.
	/// </summary>
	/// <param name="selectMissionId">押されたミッションは何？ (エリア報酬ボタンの場合は0)</param>
	public void OnPushEventLive(int selectMissionId, Action callback = null)
	{
		if (isProcess) return;
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		OnPushEventLiveBase(selectMissionId, callback);
	}

	/// <summary>
	/// 「イベント詳細」押下処理
	/// </summary>
	public void OnPushEventDetail()
	{
		if (isProcess) return;
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// This requires SetDetailButton to have been called first.
		eventDetailButtonCb(1);
	}

	/// <summary>
	/// 「交換所」押下処理
	/// </summary>
	public override void OnExchange()
	{
		if (isProcess) return;
		base.OnExchange();
	}

	/// <summary>
	/// 「マップ画面へ」ボタンを押したら呼ばれる。
	/// </summary>
	public void OnPushMap()
	{
		if (isProcess) return;
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// For example, event 12 passes "event_id=12" to the map panel.
		AppMgrs.scene.Next(
			APP_DEFINE.PAGE_ID.EVENT, null,
			APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP,
			"event_id="+viewAreaData.mAreaData.eventId);
	}
}
