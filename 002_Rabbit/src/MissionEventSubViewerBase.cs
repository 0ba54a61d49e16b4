/*
 * Base view for the mission event sub screens. Init stores the event id and the top API data, sets
 * the period label and the item list, counts the missions and shows the progress. isProcess
 * combines the base counter, global loading, the animation flag and the modal flag, and most
 * handlers return early while it is true. The live button path runs OnPushEventLiveBase, which
 * checks the state and may ask for confirmation. MoveEventLive then builds a stack of panel
 * options and moves to them in one transition. The exchange, gacha and story handlers forward to
 * the current panel when it is an EventPanelControllerBase.
 */
using System;
using System.Collections.Generic;
using Rabbit.Utils;
using UnityEngine;

public class MissionEventSubViewerBase : ContentsBehaviour
{
	public string strFormatEventDate = "MM/dd(ddd)HH:mm";
	/// <summary>
	/// It receives the formatted start date as {0} and the end date as {1}.
	/// </summary>
	[Multiline] public string strFormatEventTarm;
	/// <summary>
	/// It receives the cleared mission count as {0} and the total count as {1}.
	/// </summary>
	[Multiline] public string strFormatEventMissionProgress = "{0} / {1}";
	public UILabel lblEventTarm;
	public UILabel lblMissionProgress;
	public EventItemDataView baseEventItemPrefab;
	public UIGrid gridEventItems;
	public GameObject eventEndMask;
	/// <summary>
	/// The empty default keeps ResetTweens from receiving null when nothing is assigned.
	/// </summary>
	public UITweener[] twButtons = new UITweener[0];
	public Animator topPageAnimator;
	public string strPageOpenTrigger = "pageOpen";
	public EventStoryAnimViewer storyAssetBundleRoot;
	public EventLiveSwitchButton switchButton;

	/******************** private, protected ********************/
	
	/************************************************************/
	/// <summary>
	/// アニメーション中か？
	/// </summary>
	protected bool isPlayAnimation = false;
	protected bool isModalOpen;
	protected int eventId;
	protected MissionEventTopApiData topApiData;
	protected bool isEventOpen;
	/// <summary>
	/// These views are keyed by item id and reused when CreateUserItem runs again, so a repeated
	/// Init does not duplicate them.
	/// </summary>
	protected IDictionary<int, EventItemDataView> instanceItemDict;
	protected Action<int> eventDetailButtonCb;
	protected GameObject dialogPrefab;

	/// <summary>
	/// 何処かのAPIとの後処理中か？
	/// </summary>
	public override bool isProcess
	{
		get
		{
			if( base.isProcess
			||  AppMgrs.access.isProcess
			||  AppMgrs.assettBndle.IsProcessing)
			{
				return true;
			}

			if( isPlayAnimation  ) return true;
			if( isModalOpen      ) return true;

			return false;
		}
	}

	/************************************************************/
	/// <summary>
	/// 初期化する
	/// </summary>
	public virtual void Init(int eventId , MissionEventTopApiData topApiData = null)
	{
		this.eventId = eventId;
		this.topApiData = topApiData;
		// The flags are reset so that a view used before starts out not busy.
		isPlayAnimation = false;
		isModalOpen = false;

		// This must run after eventId is stored, because SetEventInfo and CreateUserItem look up
		// the event by it.
		SetEventInfo();

		if (switchButton != null)
		{
			switchButton.InitSwitch(this.eventId);
		}

		int count = 0;
		// Although the parameter defaults to null, uEventData is read here, so callers must pass
		// data.
		foreach (var kvp in this.topApiData.uEventData)
		{
			// Hidden areas that are not open or not selected are left out of the total. For
			// example, a visible area with maps of 3 and 2 missions plus a hidden, unopened area
			// of 4 gives a total of 5.
			if(kvp.Value.mAreaData.isHideArea == true)
			{
				if (kvp.Value.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.NOT_OPEN
				||  kvp.Value.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.NOT_SELECT)
				{
					continue;
				}
			}

			foreach (var mapKvp in kvp.Value.uMapDataDict)
			{
				count += mapKvp.Value.userMissionContentData.Count;
			}
		}

		UtilComponent.SetLabel(lblMissionProgress, string.Format(strFormatEventMissionProgress, this.topApiData.clearMissionCount, count));
	}

	/// <summary>
	/// メイン画面上のアニメーターを開始する
	/// </summary>
	public void InitAnimator()
	{
		if (topPageAnimator != null)
		{
			topPageAnimator.SetTrigger(strPageOpenTrigger);
		}
	}

	/// <summary>
	/// 開催期間情報をセットする
	/// </summary>
	private void SetEventInfo()
	{
		MstEventData eventData = Cache.mst.mstEventData[eventId];

		// Each date is converted for the language first and then formatted with
		// strFormatEventDate.
		string strEventStartDate = DateTimeExtension.ConvertFromLanguage(eventData.openDate).ToString(strFormatEventDate);
		string strEventEndDate = DateTimeExtension.ConvertFromLanguage(eventData.closeDate).ToString(strFormatEventDate);
		UtilComponent.SetLabel(lblEventTarm, string.Format(strFormatEventTarm, strEventStartDate, strEventEndDate)) ;
		// isEventOpen also gates OnPushEventLiveBase; outside the period the end mask is shown.
		isEventOpen = AppDateTime.IsWithIn(eventData.openDate , eventData.closeDate);
		UtilComponent.SetActive(eventEndMask, !isEventOpen);

		CreateUserItem();
	}

	public void CreateUserItem()
	{
		// Without a prefab, no views are made and instanceItemDict stays null, so
		// ApplyEventItemData then returns early.
		if (baseEventItemPrefab == null) return;

		// The template stays hidden; only its clones are activated.
		UtilComponent.SetActive(baseEventItemPrefab, false);
		IDictionary<int, MstEventItemData> eventItemDictionary = Cache.mst.GetEventItemFromEventId(eventId);

		if (instanceItemDict == null)
		{
			instanceItemDict = new Dictionary<int, EventItemDataView>();
		}

		foreach (KeyValuePair<int, MstEventItemData> kvp in eventItemDictionary)
		{
			EventItemDataView eventItem;
			if (instanceItemDict.ContainsKey(kvp.Value.itemId))
			{
				eventItem = instanceItemDict[kvp.Value.itemId];
			}
			else
			{
				eventItem = (EventItemDataView)Instantiate(baseEventItemPrefab);
				instanceItemDict[kvp.Value.itemId] = eventItem;
			}

			// Each view is moved under the grid, including reused ones.
			UtilComponent.ReParentTransform(eventItem.transform, gridEventItems.transform);

			MstEventItemData eventItemData = kvp.Value as MstEventItemData;
			// The held data is passed when the user owns the item, and null when they do not.
			if (Cache.user.eventItemHaving.ContainsKey(eventItemData.itemId))
			{
				eventItem.InitEvnetItemData(eventItemData, Cache.user.eventItemHaving[kvp.Value.itemId]);
			}
			else
			{
				eventItem.InitEvnetItemData(eventItemData, null);
			}
			UtilComponent.SetActive(eventItem, true);
		}
		gridEventItems.Reposition();
	}

	public void SetDetailButton(Action<int> eventDetailButtonCb)
	{
		this.eventDetailButtonCb = eventDetailButtonCb;
	}

	protected void CreateRewardModal(int index, List<ItemApiData> reward , GameObject dialogPrefab)
	{
		// The dialogs chain. The lambda captures index, and index++ runs before OK is pressed, so
		// each OK shows the next reward. With 2 rewards: reward 0 is shown; OK shows reward 1; OK
		// makes a call with 2, which clears isModalOpen. An empty list clears it at once.
		if (index < reward.Count)
		{
			DialogManager.Show<MissionEventGetItemDialogController>(dialogPrefab)
				.SetData(
					ConvertItemManager.Instance.GetConvertedItem(reward[index]),
					ConvertItemManager.Instance.GetConvertItemData(reward[index])
				)
				.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (object[] _) =>
					{
						CreateRewardModal(index, reward, dialogPrefab);
					});
			index++;
		}
		else
		{
			isModalOpen = false;
		}
	}

	//-------------------------------------------------------------
	
	/// <summary>
	/// 「大ボタン」押下処理.
	/// </summary>
	/// <param name="selectMissionId">押されたミッションは何？ (エリア報酬ボタンの場合は0)</param>
	protected void OnPushEventLiveBase(int selectMissionId = 0, Action callback = null, bool skipSe = false)
	{
		// Nothing happens while busy or outside the event period.
		if (isProcess) return;
		if (!isEventOpen) return;
		if (skipSe == false) AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// Confirmation is asked only when no mission is selected, not every choosable mission is
		// cleared and the last mission is not an item mission. Decide moves on with the default
		// id, which is unused because no mission is selected; cancel runs the callback.
		if (!topApiData.isMissionSelect
			&&  topApiData.clearMissionCount != topApiData.chooseableMissionCount 
			&&  !topApiData.isLastItemMission)
		{
			// ミッションを選択していない場合
			DialogManager.Show<ButtonStandardDialogController>(false)
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetMessage(MESSAGE_DEFINE.EVENT.EVENT_MISSION_NOT_SELECT)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (object[] _) =>
					{
						MoveEventLive();
					})
				.SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (object[] _) =>
					{
						if (callback != null) callback();
					});
		}
		else 
		{
			MoveEventLive(selectMissionId);
		}
	}

	protected void MoveEventLive(int selectMissionId = 0)
	{
		// The counter marks the view busy and is lowered on every return path below.
		ProcessIncrement();
		EventDisplayOption eventDispOpt = new EventDisplayOption(eventId);
		List<PanelDisplayOption> panelOptions = new List<PanelDisplayOption>();

		//Add Map
		MissionEventMapPanelDisplayOption missionMapDispOpt = new MissionEventMapPanelDisplayOption(eventId, null);
		// The panel stack is: map, then the area stage panel if an area is shown, then music
		// select, then possibly friend select.
		panelOptions.Add(missionMapDispOpt);

		if (topApiData.viewAreaData != null)
		{
			int areaId = topApiData.viewAreaData.mAreaData.areaId;
			MissionEventStageDisplayOption missionStageDispOpt = new MissionEventStageDisplayOption(topApiData.eventId, areaId);
			panelOptions.Add(missionStageDispOpt);
		}

		MissionEventMusicDisplayOption musicDispOpt = null;
		if (topApiData.isMissionSelect)
		{
			// An id with no mission for this event, such as 0 from the area reward button, falls
			// back to the first selected mission.
			if (!Cache.mst.eventMissionContentData[eventId].ContainsKey(selectMissionId))
			{
				selectMissionId = topApiData.selectMissionIds[0];
			}
			MstEventMissionContentData missionContentData = Cache.mst.eventMissionContentData[eventId][selectMissionId];
			MstEventStageData stageData = null;
			stageData = Cache.mst.GetMstEventStageDataOne(missionContentData.stageIds[0]);
			musicDispOpt = new MissionEventMusicDisplayOption(eventId, topApiData.selectAreaData.mAreaData.areaId, stageData);
			panelOptions.Add(musicDispOpt);
			// Only a single-stage mission skips ahead to friend select; for more stages, the
			// player picks on the music panel. If the HP check fails, it is given a retry that
			// calls MoveEventLive again with the same mission.
			if (missionContentData.stageIds.Count <= 1 && stageData != null)
			{
				//消費ボリュームのチェック
				if (!Cache.user.param.CheckHp(stageData.lost_hp, ()=>{ MoveEventLive(selectMissionId); } ))
				{
					ProcessDecrement();
					return;
				}

				// 所持キャラクター数がオーバーしているかチェック
				if (Cache.user.CheckOverCharaCount())
				{
					ProcessDecrement();
					return;
				}

				MstEventStageRatioData eventStageRatioData = Cache.mst.GetEventStageRatioData(stageData.eventId , stageData.stage_id);
				int costRatioId = Cache.kvsUser.GetEventCostRatioId(this.eventId);
				MstEventCostRatioData eventCostRatioData;
				// The cost ratio id is read from the user's key-value store; if it has no entry,
				// eventCostRatioData is left null.
				Cache.mst.eventCostRatioData.TryGetValue(costRatioId, out eventCostRatioData);
				MusicInterface.Instance.SetMissionEventStageInfo(stageData, Cache.mst.eventStageGroup[stageData.stage_group_id], topApiData.selectAreaData.mAreaData.areaId, eventStageRatioData, eventCostRatioData, APP_DEFINE.LIVE.STAGE_KIND.EVENT);
				LiveFriendSelectPanelDisplayOption friendDispOpt = new LiveFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE);
				panelOptions.Add(friendDispOpt);
			}
		}
		else
		{
			//ミッション未選択
			musicDispOpt = new MissionEventMusicDisplayOption(eventId);
			//ミッションの解放はライブの終了時にAPIを投げる
			panelOptions.Add(musicDispOpt);
		}
		// All the panels are pushed in one transition; after it, the counter is lowered and the
		// temporary sound banks are released.
		AppMgrs.scene.NextMulti(eventDispOpt, panelOptions.ToArray());
		ProcessDecrement();
		AppMgrs.criAtom.RemoveAcbFiles(AppCriAtom.BIND_TYPE.TEMP);
	}
	
	/// <summary>
	/// 「交換所」押下処理
	/// </summary>
	public virtual void OnExchange()
	{
		if (isProcess) return;
		// The sound plays and the call is forwarded only when the current panel is an event panel.
		if (AppMgrs.page.CurrentPanel != null)
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			EventPanelControllerBase curPanel = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
			if (curPanel != null)
			{
				curPanel.OnExchange();
			}
		}
	}

	/// <summary>
	/// 「BOXガチャ」押下処理
	/// </summary>
	public void OnBoxGacha()
	{
		if (isProcess) return;
		EventPanelControllerBase curPanel = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
		if (curPanel != null)
		{
			curPanel.OnBoxGacha();
		}
	}

	public void OnPushStory(int sceneId)
	{
		AppMgrs.scene.HideHeaderFooter();

		// With a local template, a copy is placed under tr and played with no end callback.
		// Otherwise the prefab is loaded from the event's story bundle, and its end callback shows
		// the header and footer again and destroys the viewer's children.
		if (storyAssetBundleRoot != null)
		{
			GameObject animViewer = UtilComponent.CopyGameObject(storyAssetBundleRoot.gameObject , tr);
			EventStoryAnimViewer storyAnimViewer = animViewer.GetComponent<EventStoryAnimViewer>();
			storyAnimViewer.InitAnim(eventId , sceneId, null);
			return;
		}

		string bundleName;
		string assetName;
		bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, topApiData.eventId);
		assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_ANIM_CHIP, sceneId);

		InstantiateAssetBundle(bundleName, assetName, tr, (GameObject instance) =>
			{
				EventStoryAnimViewer animViewer = instance.GetComponent<EventStoryAnimViewer>();
				animViewer.InitAnim(eventId , sceneId, () =>
					{
						AppMgrs.scene.ApearHeaderFooter();
						UtilComponent.DestroyChildren(animViewer.transform);
					});

			}, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
	}

	public void AnimEventEndStory()
	{
		isModalOpen = false;
		isPlayAnimation = false;
		AppMgrs.scene.ApearHeaderFooter();
		UtilComponent.DestroyChildren(storyAssetBundleRoot.transform);
	}

	public void InitButtons()
	{
		EventPanelControllerBase curPanel = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
		if (curPanel != null)
		{
			curPanel.ResetTweens(twButtons);
		}
	}

	public void ApplyEventItemData()
	{
		if (instanceItemDict == null || instanceItemDict.Count == 0)
		{
			return;
		}

		ICollection<UserEventItemData> items = Cache.user.eventItemHaving.Values;

		foreach (UserEventItemData e in items)
		{
			// Every held item id must have a view made by CreateUserItem, because the dictionary
			// indexer throws for a missing key.
			EventItemDataView eventItem = instanceItemDict[e.itemId];
			eventItem.SetCount(e.itemCount);
		}
	}

	protected void ShowOpenStoryModal(List<int> storyIds, int index, Action callback = null)
	{
		// When the current panel is not an event panel, nothing happens and the callback never
		// runs.
		EventPanelControllerBase curPanel = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
		if (curPanel != null)
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			curPanel.ShowOpenStoryModal(storyIds, index, callback);
		}
	}
	
	/// <summary>
	/// 「特別編ストーリー」押下処理
	/// </summary>
	public void OnTapStory()
	{
		if (isProcess) return;
		if (AppMgrs.page.CurrentPanel != null)
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			EventPanelControllerBase curPanel = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
			if (curPanel != null)
			{
				curPanel.OnSpecialStory();
			}
		}
	}

	public EventItemDataView GetItemView(int itemId)
	{
		// This throws if no view was made for itemId.
		return instanceItemDict[itemId];
	}

	public void SetProcess(bool isProcess)
	{
		// This compares with the base counter state, not the overridden isProcess. A second call
		// with true while already busy changes nothing, so the counter rises by at most one.
		if (base.isProcess == isProcess)	return;
		if (isProcess)
		{
			ProcessIncrement();
		}
		else 
		{
			ProcessDecrement();
		}
	}
}
