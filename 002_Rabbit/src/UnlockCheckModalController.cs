/*
 * A modal that shows the unlock conditions of one master unlock entry and can send the user to the
 * live or story page where an unmet condition can be cleared. ViewActionPrep reads the unlock id
 * and the per-condition cleared flags from the modal options. Init then builds one condition view
 * per condition, records whether each condition group is met and fills the live labels, and
 * SetNextPageInfo picks the target page and the button label. A button tap asks the server whether
 * the target stage or story is open. With open_flg 1 it changes scene; otherwise it shows a
 * message modal for the condition group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アンロック条件チェックのControllerにするか
/// 表示データを作りたい場合に継承する
/// </summary>
public class UnlockCheckModalController : ModalController
{
    #region --Property--
    public MstUnlockData mUnlockData { get; protected set; }
    protected Transform trConditionParent { get { return gridUnlockCondition.transform; } }

    #endregion --Property--

    #region --Field--
    [Header("--UnlockCheckModal--")]
    /// <summary>アンロック条件一つじゃなくて複数使用するのならファーストインスタンスからそのまま使用する</summary>
    public bool isCreateConditionDataView = true;
    public UIGrid gridUnlockCondition;
    public List<ConditionsDataView> conditionDataViewList;
    public UILabel lblDetailText;
    public GameObject objCloceButton;
    public UILabel lblButtonName;
    public UIGrid gridButton;
    public GameObject objLiveButton;
    public GameObject objStoryButton;
    [Header("--LiveInfo--")]
    /// <summary>ライブ情報も入れなくていい時用</summary>
    public bool isSetLiveInfo = true;
    public UILabel lblLiveName;
    public UILabel lblDifficulty;
    public DifficultStarGrid difficultStarGrid;

    /// <summary>アンロックしている状態ごとのリスト</summary>
    protected IDictionary<APP_DEFINE.MST_UNLOCK.CONDITION_GROUP, bool> unlockStatsDic;
    /// <summary>
    /// Holds one flag per condition, in unlockCondition order: 0 means not cleared and any other
    /// value means cleared. Conditions past the end of the list count as not cleared.
    /// </summary>
    protected List<int> lockedFlgList = new List<int>();
    protected APP_DEFINE.PAGE_ID nextPageId;
    protected APP_DEFINE.MST_UNLOCK.CONDITION_GROUP conditionGroup;
    #endregion --Field--

    #region --Method--

    protected override void ViewActionPrep()
    {
        if (modalDispOpt.option.ContainsKey("self_unlock_id"))
        {
            // The option value is cast to int and used as a key into the master unlock table.
            mUnlockData = Cache.mst.unlock[(int)modalDispOpt.option["self_unlock_id"]];
        }

        if (modalDispOpt.option.ContainsKey("locked_flg_list"))
        {
            lockedFlgList = (List<int>)modalDispOpt.option["locked_flg_list"];
        }
        Init();
        // ViewPreped runs even when Init returned early because there was no unlock data.
        ViewPreped();
    }

    public virtual void Init()
    {
        if (mUnlockData == null)
        {
            return;
        }
        if (gridButton != null)
        {
            gridButton.Reposition();
        }
        CreateUnlockCondition(mUnlockData.unlockCondition);
        SetNextPageInfo();
    }

    private void SetNextPageInfo()
    {
        // Each RANK, LIVE or STORY group overwrites conditionGroup, so the failure modal uses the
        // last such group in enumeration order. nextPageId is set only for an unmet group whose
        // target page is not the current page.
        foreach (KeyValuePair<APP_DEFINE.MST_UNLOCK.CONDITION_GROUP, bool> unlockStats in unlockStatsDic)
        {
            switch (unlockStats.Key)
            {
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.RANK:
                    conditionGroup = unlockStats.Key;
                    if (!unlockStats.Value && AppMgrs.page.CurrentPageDisplayOption.PageId != APP_DEFINE.PAGE_ID.LIVE) 
                    {
                        nextPageId = APP_DEFINE.PAGE_ID.LIVE;
                        UtilComponent.SetLabel(lblButtonName, MESSAGE_DEFINE.MODAL.UNLOCK_CHECK_LIVE_BUTTON);
                    }
                    break;
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.LIVE:
                    conditionGroup = unlockStats.Key;
                    if (!unlockStats.Value && AppMgrs.page.CurrentPageDisplayOption.PageId != APP_DEFINE.PAGE_ID.LIVE) 
                    {
                        nextPageId = APP_DEFINE.PAGE_ID.LIVE;
                        UtilComponent.SetLabel(lblButtonName, MESSAGE_DEFINE.MODAL.UNLOCK_CHECK_LIVE_BUTTON);
                    }
                    break;
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.STORY:
                    conditionGroup = unlockStats.Key;
                    if (!unlockStats.Value && AppMgrs.page.CurrentPageDisplayOption.PageId != APP_DEFINE.PAGE_ID.STORY)
                    {
                        nextPageId = APP_DEFINE.PAGE_ID.STORY;
                        UtilComponent.SetLabel(lblButtonName, MESSAGE_DEFINE.MODAL.UNLOCK_CHECK_STORY_BUTTON);
                    }
                    break;
                default:
                    break;
            }
        }

    }

    public virtual void OnButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // When nextPageId is neither LIVE nor STORY, no request is sent. The modal is hidden in
        // every case, and the API response is handled later.
        switch (nextPageId)
        {
            case APP_DEFINE.PAGE_ID.LIVE:
                 ApiUnlockCheck("stage/check/index", "stage_id", GetTargetStageId());
                break;
            case APP_DEFINE.PAGE_ID.STORY:
                ApiUnlockCheck("scenario/check/index", "story_id", GetTargetStoryId());
                break;
            default:
                break;
        }

        AppMgrs.scene.HideModal();
    }

    private void ApiUnlockCheck(string apiName, string paramKey, int paramValue)
    {
        var param = new Dictionary<object, object>()
        {
            {paramKey, paramValue}
        };
        var api = new ApiAccess(apiName, param, ApiSuccessUnlockCheck);
        AppMgrs.access.AccessSet(api);
    }

    private void ApiSuccessUnlockCheck(Access access, AppData resultData)
    {
        // open_flg 1 means the target is open and the user is moved to it; any other value shows
        // the modal for a condition that is not yet met.
        if ((int)resultData["action"]["open_flg"] == 1)
        {
            //画面遷移
            switch (nextPageId)
            {
                case APP_DEFINE.PAGE_ID.LIVE:
                    //ライブ選択ページへ遷移
                    MstStageData mstStageData = Cache.mst.GetMstStageDataOne(GetTargetStageId());
                    MstStageGroupData mstStageGroupData = Cache.mst.stageGroup[mstStageData.stage_group_id];

                    // With too little HP the transition is dropped, because this isLostHpValid
                    // overload is given no recovery callback.
                    if (!UserParamDataView.isLostHpValid(mstStageData.lost_hp, AppMgrs.scene.headerCtrl.userParamData.getCurrentHp))
                    {
                        return;
                    }
                    MusicInterface.Instance.SetLiveStageInfo(mstStageData, mstStageGroupData, APP_DEFINE.LIVE.STAGE_KIND.NORMAL);
                    AppMgrs.scene.NextMulti(new LiveDisplayOption()
                        , new PanelDisplayOption[] { new LiveSelectPanelDisplayOption(), new LiveFriendSelectPanelDisplayOption() });
                    break;
                case APP_DEFINE.PAGE_ID.STORY:
                    //ストーリーのマダラのチャプターへ遷移

                    MstScenarioStoryData mstScenarioStoryData = Cache.mst.scenarioStory[GetTargetStoryId()];
                    // The story select cache is filled before NextMulti so that the chapter and
                    // story panels open at the target's part and chapter.
                    Cache.storySelectData.mPart = Cache.mst.scenarioPart[mstScenarioStoryData.partData.partId];
                    Cache.storySelectData.mChapter = mstScenarioStoryData.chapterData;
                    Cache.storySelectData.chapterImageName = mstScenarioStoryData.chapterData.chapterImageName;
                    AppMgrs.scene.NextMulti(new StoryPageDisplayOption()
                        , new PanelDisplayOption[] { new ChapterSelectPanelDisplayOption(), new StorySelectPanelDisplayOption() });
                    break;
            }
            return;
        }
        else
        {
            //同じ画面の時は条件未達成のモーダルを表示する
            var modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD);
            modalDispOpt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.ONE;
            // The message and the DONE destination follow conditionGroup; a group outside these
            // cases shows the modal with neither set.
            switch (conditionGroup)
            {
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.RANK:
                    modalDispOpt.option["message"] = MESSAGE_DEFINE.MODAL.UNLOCK_CHECK_RANK_TEXT;
                    modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (ModalDisplayOption) =>
                    {
                        AppMgrs.scene.Next(new LiveDisplayOption(), new LiveSelectPanelDisplayOption());
                    });
                    break;
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.LIVE:
                    modalDispOpt.option["message"] = MESSAGE_DEFINE.MODAL.UNLOCK_CHECK_STAGE_TEXT;
                    modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (ModalDisplayOption) =>
                    {
                        AppMgrs.scene.Next(new LiveDisplayOption(), new LiveSelectPanelDisplayOption());
                    });
                    break;
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.STORY:
                    modalDispOpt.option["message"] = MESSAGE_DEFINE.MODAL.UNLOCK_CHECK_STORY_TEXT;
                    modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (ModalDisplayOption) =>
                    {
                        AppMgrs.scene.Next(new StoryPageDisplayOption(), new ChapterSelectPanelDisplayOption());
                    });
                    break;
                default:
                    break;
            }

            AppMgrs.scene.ShowModal(modalDispOpt);
        }
    }

    private int GetTargetStageId()
    {
        // Returns the stage_id of the first condition that holds one, or -1. GetTargetStoryId
        // works the same way with story_id.
        foreach (AppData data in mUnlockData.unlockCondition)
        {
            if (data.ContainsKey("stage_id"))
            {
                return (int)data["stage_id"];
            }
        }

        return -1;
    }

    private int GetTargetStoryId()
    {
        foreach (AppData data in mUnlockData.unlockCondition)
        {
            if (data.ContainsKey("story_id"))
            {
                return (int)data["story_id"];
            }
        }

        return -1;
    }

    public virtual void OnLiveButton()
    {
        OnButton();
    }

    public virtual void OnStoryButton()
    {
        OnButton();
    }

    protected virtual void CreateUnlockCondition(AppData unlockCondition)
    {
        int index = 0;
        unlockStatsDic = new Dictionary<APP_DEFINE.MST_UNLOCK.CONDITION_GROUP, bool>();
        foreach (AppData data in unlockCondition)
        {
            ConditionsDataView instance;
            if (isCreateConditionDataView)
            {
                // Either a new view is loaded under the grid for each condition, or the prepared
                // list is reused by position, which then needs at least as many entries as there
                // are conditions.
                instance = PrefabBehaviour.Load<ConditionsDataView>(PREFAB_PATH.PARTS.STORY.CONDITIONS_DETAIL_DATA_VIEW, trConditionParent);
            }
            else
            {
                instance = conditionDataViewList[index];
            }
            
            bool isClear = false;

            instance.Init(data);

            // For example, lockedFlgList [1, 0] with three conditions gives cleared, then not
            // cleared, and the third condition keeps isClear false with no IsConditionsClaer call.
            if (index < lockedFlgList.Count)
            {
                isClear = (lockedFlgList[index] == 0 ? false : true);
                instance.IsConditionsClaer(isClear);
            }

            instance.ViewWillApper();


            // Only the first condition of each group sets that group's status; later conditions in
            // the same group do not change it.
            if (!unlockStatsDic.ContainsKey(instance.unlockcConditionData.conditionGroup))
            {
                unlockStatsDic.Add(instance.unlockcConditionData.conditionGroup, isClear);
            }

            // Called for every condition, so the labels end up showing the last condition that has
            // stage data.
            SetLiveInfo(instance.unlockcConditionData);

            ++index;
        }
        
        // Repositioned after all views are added, so that the grid lays out the full set.
        if (gridUnlockCondition != null)
        {
            gridUnlockCondition.Reposition();
        }
    }

    protected virtual void SetLiveInfo(UnlockConditionApiData condtitionData)
    {
        if (!isSetLiveInfo)
        {
            return;
        }

        // Conditions without stage data leave the live labels and stars as they were.
        if (condtitionData.mStageData == null)
        {
            //se_concr_002の条件ライブはページトップしか遷移できないのでステージデータがない
            return;
        }
        UtilComponent.SetLabel(lblLiveName, condtitionData.stageName);
        UtilComponent.SetLabel(lblDifficulty, condtitionData.difficultyName);

        if (difficultStarGrid != null)
        {
            difficultStarGrid.SetStar(condtitionData.mStageData.difficulty_id);
        }
    }

    #endregion --Method--
}
