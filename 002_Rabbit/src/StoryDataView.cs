/*
 * Shows one story row. Init takes the master record and an API row: status decides the release
 * state and badge, clear_data JSON fills unlockClearDataList, and unlocked_flg fills
 * lockedFlgList. Init also spawns one ConditionsDataView per master unlock condition under
 * gridRelease. OnConditionInfo picks the dialog for a row, checking in order for an API item-count
 * unlock, an event modal, a scenario-live-only unlock, and finally the general unlock check
 * dialog. SetCallback must run before those dialogs are decided, because their actions call
 * liveCallback and storyCallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoryDataView : BaseDataView
{
	public MstScenarioStoryData mStoryData
	{
		get;
		set;
	}

	public AppData apiStoryData
	{
		get;
		protected set;
	}

	public MstUnlockData mUnlockData
	{
		get;
		protected set;
	}

	public int status
	{
		get;
		protected set;
	}
    
    public virtual bool isRelease
	{
		get;
		protected set;
	}

    public IDictionary<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE, ConditionsDataView> conditionDataViewDic
	{
		get;
		protected set;
	}

	/// <summary>
	/// True as soon as any spawned condition has type SCENARIO_LIVE; false when no conditions were
	/// built.
	/// </summary>
	public bool isScenarioLiveUnlock
	{
		get
		{
			if (conditionDataViewDic == null)
			{
				return false;
			}
			using (IEnumerator<KeyValuePair<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE, ConditionsDataView>> enumerator = conditionDataViewDic.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE, ConditionsDataView> current = enumerator.Current;
					if (current.Key == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.SCENARIO_LIVE)
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	public List<UnlockClearDataApiData> unlockClearDataList
	{
		get;
		protected set;
	}

	public Animator animStoryData;

	/// <summary>
	/// Init appends to this list and never clears it.
	/// </summary>
	public List<int> lockedFlgList = new List<int>();

	public UILabel lblTitle;

	public UILabel lblStoryNo;

	public UIGrid gridRelease;

	public UISprite spBadge;

	public ButtonComponent selectButtonComponent;

	public GameObject objShadow;

	public ButtonComponent readButtonComponent;

	public GameObject objSelectImage;

	public GameObject objNewStoryData;

	public Transform trSideStory;

	public UILabel lblStoryReadButton;

	public bool isReadBtn;

	public bool isNew;

	public bool isFin;

	protected Action<BaseDataView> liveCallback;

	protected Action<BaseDataView> storyCallback;

	public virtual void Init(MstScenarioStoryData mStoryData, AppData storyData = null)
	{
		UtilComponent.SetActive(objSelectImage, false);
		UtilComponent.SetActive(objShadow, false);
		UtilComponent.SetActive(spBadge, false);
		this.mStoryData = mStoryData;
		apiStoryData = storyData;
		// A status of 0 means locked and any other value means released. SetBadges reads 1 as new
		// and 3 as finished.
		status = storyData["status"];
		isRelease = (status != 0);
		UtilComponent.SetActive(objShadow, !isRelease);
		UtilComponent.SetLabel(lblStoryReadButton, MST_MESSAGE.STORY.READ);
		if (selectButtonComponent != null)
		{
			// Locked rows cannot be selected.
			selectButtonComponent.enabled = isRelease;
		}
		string jsonStr = storyData["clear_data"];
		unlockClearDataList = new List<UnlockClearDataApiData>();
		// A missing or empty clear_data leaves an empty list rather than null.
		if (!string.IsNullOrEmpty(jsonStr))
		{
			AppData appData = MiniJsonData.Deserialize(jsonStr);
			foreach (AppData item in appData)
			{
				unlockClearDataList.Add(new UnlockClearDataApiData(item));
			}
		}
		// The condition grid is shown only for locked rows.
		UtilComponent.SetActive(gridRelease, !isRelease);
		SetReleaseConditions(storyData["unlocked_flg"]);
		SetBadges(status);
		SetStoryInfo();
	}

	public virtual void SetCallback(Action<BaseDataView> liveCallback, Action<BaseDataView> storyCallback)
	{
		this.liveCallback = liveCallback;
		this.storyCallback = storyCallback;
	}

	public virtual void ViewReadButton(bool isActive)
	{
		isReadBtn = isActive;
		// For rows marked new, the new marker hides while the read button shows.
		if (isNew)
		{
			UtilComponent.SetActive(objNewStoryData, !isActive);
		}
		// ButtonType is set to 1 each time before isButton is toggled.
		animStoryData.SetInteger("ButtonType", 1);
		animStoryData.SetBool("isButton", isReadBtn);
		UtilComponent.SetActive(objSelectImage, isActive);
	}

	/// <summary>
	/// Resets the flags and runs the callback at once; no animation plays here.
	/// </summary>
	public void SelectAnimation(Action callback)
	{
		isReadBtn = false;
		isNew = false;
		callback();
	}

	protected void SetBadges(int status)
	{
		// In a chapter of type 2, a locked status is treated as 1, so for example status 0 becomes
		// 1 and shows the new badge.
		if (mStoryData.chapterData.chapterType == 2 && status == 0) {
			status = 1;
		}

		// Status 2 and any other value leave the badge hidden, since Init hid it first.
		switch (status)
		{
		case 1:
			isNew = true;
			UtilComponent.SetActive(objNewStoryData, true);
			UtilComponent.SetSprite(spBadge, "new_badge_main(story)");
			UtilComponent.SetActive(spBadge, true);
			break;
		case 3:
			isFin = true;
			UtilComponent.SetSprite(spBadge, "fin_badge");
			UtilComponent.SetActive(spBadge, true);
			break;
		}
	}

	protected virtual void SetStoryInfo()
	{
		UILabelExtension.SetLabel(lblTitle, mStoryData.storyName);
		UILabelExtension.SetLabel(lblStoryNo, string.Format(MST_MESSAGE.STORY.THE_STORY_NO, mStoryData.storyNo));
	}

	private void SetReleaseConditions(AppData lockedFlgData)
	{
		int conditionIndex = 0;
		// selfUnlockId must exist in Cache.mst.unlock.
		mUnlockData = Cache.mst.unlock[mStoryData.selfUnlockId];
		if (mUnlockData.unlockCondition != null)
		{
			if (lockedFlgData != null)
			{
				foreach (AppData lockedFlgDatum in lockedFlgData)
				{
					lockedFlgList.Add(lockedFlgDatum);
				}
			}
			// The dictionary is created only when conditions exist and stays null otherwise, which
			// isScenarioLiveUnlock and OnConditionInfo both check for.
			conditionDataViewDic = new Dictionary<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE, ConditionsDataView>();
			foreach (AppData unlockCondition in mUnlockData.unlockCondition)
			{
				// With no gridRelease, the method returns after creating the dictionary, which
				// stays empty.
				if (gridRelease == null)
				{
					return;
				}
				ConditionsDataView conditionsDataView = PrefabBehaviour.Load<ConditionsDataView>(PREFAB_PATH.PARTS.STORY.CONDITIONS_DATA_VIEW, gridRelease.transform);
				conditionsDataView.Init(unlockCondition);
				// Only the first view of each condition type goes into the dictionary, though
				// later views of the same type are still spawned and shown.
				if (!conditionDataViewDic.ContainsKey(conditionsDataView.unlockcConditionData.conditionType))
				{
					conditionDataViewDic.Add(conditionsDataView.unlockcConditionData.conditionType, conditionsDataView);
				}
				// Flags line up with conditions by position, so flags [1,0] mark the first
				// condition cleared and the second not. ITEM conditions are skipped here because
				// they work out their clear state from counts.
				if (lockedFlgList.Count > 0)
				{
					bool isClear = lockedFlgList[conditionIndex] != 0;
					if (conditionsDataView.unlockcConditionData.conditionGroup != APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.ITEM)
					{
						conditionsDataView.IsConditionsClaer(isClear);
					}
				}
				// Sprite variant 2 is the cleared item and variant 1 the uncleared one, both for
				// this story's part.
				conditionsDataView.SetItemSprite(string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, mStoryData.partData.partId, 2), string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, mStoryData.partData.partId, 1));
				conditionsDataView.ViewWillApper();
				conditionIndex++;
			}
		}
	}

	public virtual void OnConditionInfo()
	{
		int partNo = mStoryData.partData.partNo;
		int chapterNo = mStoryData.chapterData.chapterNo;
		int storyNo = mStoryData.storyNo;
		string storyName = mStoryData.storyName;
		// conditionDataViewDic is null when the unlock has no conditions, so it is checked before
		// this lookup.
		if (conditionDataViewDic != null && conditionDataViewDic.ContainsKey(APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.API))
		{
			StoryReleaseCheck(partNo, chapterNo, storyNo, storyName);
			return;
		}
		// A positive eventId leads to ShowEventModal, which needs an EVENT_ITEM view in the
		// dictionary.
		if (mUnlockData.eventId > 0)
		{
			ShowEventModal();
			return;
		}
		if (IsFreeScenarioStory())
		{
			ButtonStandardDialogController buttonStandardDialogController = DialogManager.Show<ButtonStandardDialogController>();
			buttonStandardDialogController.SetMessage(MST_MESSAGE.STORY.STORY_UNLOCK_BY_SCENARIO_LIVE);
			buttonStandardDialogController.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO);
			buttonStandardDialogController.SetDecideAction(delegate
			{
				liveCallback(this);
			});
			return;
		}
		// The decide action reads args[0]: true runs storyCallback and false runs liveCallback.
		StoryUnlockCheckDialogController storyUnlockCheckDialogController = DialogManager.Show<StoryUnlockCheckDialogController>();
		storyUnlockCheckDialogController.SetData(mStoryData.selfUnlockId, lockedFlgList, unlockClearDataList);
		storyUnlockCheckDialogController.SetTitle(string.Format(MST_MESSAGE.MST_UNLOCK.STORY, partNo, chapterNo, storyNo, storyName));
		storyUnlockCheckDialogController.SetDecideAction(delegate(object[] args)
		{
			if ((bool)args[0])
			{
				storyCallback(this);
			}
			else
			{
				liveCallback(this);
			}
		});
	}

	public bool IsFreeScenarioStory()
	{
		// A StageId of -1 means there is no stage, so the story cannot be free.
		if (mUnlockData.StageId == -1)
		{
			return false;
		}
		MstScenarioStageData mstScenarioStageDataOne = Cache.mst.GetMstScenarioStageDataOne(mUnlockData.StageId);
		if (mstScenarioStageDataOne != null && mstScenarioStageDataOne.HasLivePlayOnly())
		{
			return true;
		}
		return false;
	}

	private void StoryReleaseCheck(int partNo, int chapterNo, int storyNo, string storyName)
	{
		ConditionsDataView conditionsDataView = conditionDataViewDic[APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.API];
		int requiredCount = conditionsDataView.unlockcConditionData.appData["count"];
		int ownedCount = Cache.storySelectData.storyItemCountDic[Cache.kvsUser.lastViewPartId];
		// For example, requiring 5 while owning 3 is not clear: the button reads CLOSE and closes
		// without calling the API.
		bool isClear = ownedCount >= requiredCount;
		string decideLabel = MESSAGE_DEFINE.BUTTON.CLOSE;
		if (isClear)
		{
			decideLabel = MST_MESSAGE.STORY.UNLOCK_BUTTON;
		}
		DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).SetMessage(string.Format(MST_MESSAGE.STORY.UNLOCK_STORY_ITEM_TEXT, requiredCount, ownedCount)).SetDecideButton(decideLabel, APP_DEFINE.SE_ID.DONE, delegate
		{
			if (isClear)
			{
				ApiScenarioListChangeStatus(partNo, chapterNo, storyNo, storyName);
			}
		});
	}

	private void ApiScenarioListChangeStatus(int partNo, int chapterNo, int storyNo, string storyName)
	{
		IDictionary<object, object> sendApiData = new Dictionary<object, object>();
		sendApiData.Add("story_id", mStoryData.storyId);
		// On success the row is unlocked in place without running Init again: the shadow and grid
		// hide, the new badge shows, selection is enabled, and a release dialog opens. The failure
		// handler does nothing.
		ApiAccess apiAccessor = new ApiAccess("scenario/list/change_status", sendApiData, delegate
		{
			UtilComponent.SetActive(objShadow, false);
			UtilComponent.SetActive(gridRelease.gameObject, false);
			UtilComponent.SetSprite(spBadge, "new_badge_main(story)");
			UtilComponent.SetActive(spBadge, true);
			selectButtonComponent.enabled = true;
			DialogManager.Show<StoryReleaseMessageDialogController>().SetData(mStoryData.storyId).SetMessage(string.Format(MST_MESSAGE.STORY.STORY_UNLOCK, partNo, chapterNo, storyNo, storyName));
		}, false, delegate(Access access)
		{
		});
		AppMgrs.access.AccessSet(apiAccessor);
	}

	private void ShowEventModal()
	{
		UnlockConditionApiData unlockcConditionData = conditionDataViewDic[APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.EVENT_ITEM].unlockcConditionData;
		int requiredCount = unlockcConditionData.appData["count"];
		// This is a direct lookup, so the item id must be present in stockEventItemCountDic.
		int ownedCount = Cache.storySelectData.stockEventItemCountDic[unlockcConditionData.appData["item_id"]];
		DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM).SetMessage(string.Format(MST_MESSAGE.STORY.EVENT_STORY_MODAL_TEXT, requiredCount, ownedCount)).SetDecideButton(MST_MESSAGE.STORY.GO_EVENT_BUTTON, APP_DEFINE.SE_ID.DONE, delegate
		{
			EventDisplayOption option = new EventDisplayOption(mUnlockData.eventId);
			AppMgrs.scene.Next(option);
		});
	}

	/// <summary>
	/// Sets only the data, the labels and the select button; status, unlock data and conditions
	/// stay unset.
	/// </summary>
	public void DebugInit(MstScenarioStoryData mstScenarioStory, Action<BaseDataView> onSelect)
	{
		mStoryData = mstScenarioStory;
		UILabelExtension.SetLabel(lblTitle, mStoryData.storyName);
		UILabelExtension.SetLabel(lblStoryNo, string.Format("第{0}部{1}章{2}話", mStoryData.partData.partNo, mStoryData.chapterData.chapterNo, mStoryData.storyNo));
		InitBtn(selectButtonComponent, onSelect);
	}
}
