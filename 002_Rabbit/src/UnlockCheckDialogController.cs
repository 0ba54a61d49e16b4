/*
 * Shows the conditions that keep a live or story locked, marks which are cleared, and offers a
 * button that asks the server whether the content is now open. SetData loads the unlock master and
 * per-condition flags, and ViewActionPrep then calls Init. Init builds the condition views,
 * records a clear state per condition group, and from that picks the target page and button label.
 * OnButton sends a stage or story check and hides the dialog. The response either moves to the
 * unlocked live or story, or shows a confirmation leading to the page where the missing condition
 * can be met.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 解放判定ダイアログ
/// </summary>
public class UnlockCheckDialogController : BaseDialogController
{
    /* --定数-- */

    /* --インスペクタ参照用-- */
    /// <summary>解除条件内容部Grid</summary>
    public UIGrid gridUnlockCondition;

    /// <summary>条件データ生成用リスト</summary>
    public List<ConditionsDataView> conditionDataViewList;

    /// <summary>「解放内容」テキスト</summary>
    public UILabel lblDetailTextTitle;

    /// <summary>解放内容テキスト</summary>
    public UILabel lblDetailText;

    /// <summary>「閉じる」ボタン</summary>
    public GameObject objCloceButton;

    /// <summary>「転移ボタン用」テキスト</summary>
    public UILabel lblButtonName;

    /// <summary>ボタン配置グリッド</summary>
    public UIGrid gridButton;

    /// <summary>「ライブ選択」ボタン</summary>
    public GameObject objLiveButton;

    /// <summary>「年代記を読む」ボタン</summary>
    public GameObject objStoryButton;

    /// <summary>「ライブ名」テキスト</summary>
    public UILabel lblLiveNameTitle;

    /// <summary>ライブ名テキスト</summary>
    public UILabel lblLiveName;

    /// <summary>「難易度」テキスト</summary>
    public UILabel lblDifficultyTitle;

    /// <summary>難易度テキスト</summary>
    public UILabel lblDifficulty;

    /// <summary>難易度 星表示</summary>
    public DifficultStarGrid difficultStarGrid;

    /* --ダイアログ固有-- */

    /// <summary>解放条件生成チェック</summary>
    [HeaderAttribute("--UnlockCheckDialog--")]
    public bool isCreateConditionDataView = true;

    /// <summary>解放条件確認データリスト</summary>
    protected List<int> lockedFlgList;

    /// <summary>[LIVE/STORY]に至る条件がクリア済みか保持</summary>
    protected IDictionary<APP_DEFINE.MST_UNLOCK.CONDITION_GROUP, bool> unlockStatsDic;

    /// <summary>判定内容解放条件条件マスタデータ</summary>
    public MstUnlockData mUnlockData { get; protected set; }

    /// <summary>転移先ページID</summary>
    protected APP_DEFINE.PAGE_ID nextPageId;

    /// <summary>クリアしていない転移先に対する条件グループ</summary>
    protected APP_DEFINE.MST_UNLOCK.CONDITION_GROUP conditionGroup;

    /// <summary>LIVE情報を表示するか？</summary>
    [HeaderAttribute("--LiveInfo--")]
    public bool isSetLiveInfo = true;

    /// <summary>解放条件の親Transform</summary>
    protected Transform trConditionParent { get { return this.gridUnlockCondition.transform; } }

    /* --メソッド-- */

    #region implemented abstract

    /// <summary>プレハブパス</summary>
    public override string Path { get { return "Prefabs/Dialog/UnlockCheckDialog"; } }

    /// <summary>エリアを設定する</summary>
    public override DialogController SetData(params object[] args)
    {
        // 【0】マスタデータID
        var mId = this.GetArgs<int>(0, args);
        // Argument 0 is the unlock master ID and argument 1 the per-condition flags, where a
        // nonzero entry means cleared.
        this.mUnlockData = Cache.mst.unlock[mId];

        // 【1】解放条件確認データリスト
        this.lockedFlgList = this.GetArgs<List<int>>(1, args);
        // A missing flag list becomes empty, so every condition is then shown without a clear
        // state and recorded as not cleared.
        if (this.lockedFlgList == null)
        {
            this.lockedFlgList = new List<int>();
        }

        // Returns without calling the base SetData.
        return this;
    }

    /// <summary>画面表示する</summary>
    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(this.lblDetailTextTitle, MST_MESSAGE.MST_UNLOCK.DETAIL_TITLE);
        UtilComponent.SetLabel(this.lblLiveNameTitle, MST_MESSAGE.MST_UNLOCK.LIVE_NAME_TITLE);
        UtilComponent.SetLabel(this.lblDifficultyTitle, MST_MESSAGE.MST_UNLOCK.DIFFICULTY_TITLE);

        // Init is virtual, so a subclass's Init runs here, after the title labels are set and
        // before ViewPreped.
        this.Init();
        this.ViewPreped();
    }

    #endregion //implemented abstract

    /// <summary>表示整理</summary>
    virtual public void Init()
    {
        // Without master data nothing is built and SetNextPageInfo is not reached.
        if (this.mUnlockData == null)
        {
            return;
        }


        if (this.gridButton != null)
        {
            this.gridButton.Reposition();
        }

        // CreateUnlockCondition must run first: it rebuilds unlockStatsDic, which SetNextPageInfo
        // reads.
        this.CreateUnlockCondition(this.mUnlockData.unlockCondition);
        SetNextPageInfo();
    }

    /// <summary>
    /// 遷移先の情報をセットする
    /// </summary>
    private void SetNextPageInfo()
    {
        // nextPageId and conditionGroup are set together, only for an uncleared group whose page is
        // not already the current one, so the notice tells of the group the button goes to. If
        // several qualify, the last in dictionary order wins; if none, both keep their defaults.
        foreach (var item in unlockStatsDic)
        {
            switch (item.Key)
            {
                // RANK and LIVE both point the button at the live page but keep their own group,
                // so a failed check shows the rank or the stage message.
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.RANK:
                    if (item.Value == false && AppMgrs.page.CurrentPageDisplayOption.PageId != APP_DEFINE.PAGE_ID.LIVE)//LIVE
                    {
                        this.conditionGroup = item.Key;
                        this.nextPageId = APP_DEFINE.PAGE_ID.LIVE;
                        UtilComponent.SetLabel(this.lblButtonName, MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_LIVE_BUTTON);
                    }
                    break;

                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.LIVE:
                    if (item.Value == false && AppMgrs.page.CurrentPageDisplayOption.PageId != APP_DEFINE.PAGE_ID.LIVE)//LIVE
                    {
                        this.conditionGroup = item.Key;
                        this.nextPageId = APP_DEFINE.PAGE_ID.LIVE;
                        UtilComponent.SetLabel(this.lblButtonName, MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_LIVE_BUTTON);
                    }
                    break;

                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.STORY:
                    if (item.Value == false && AppMgrs.page.CurrentPageDisplayOption.PageId != APP_DEFINE.PAGE_ID.STORY)//STORY
                    {
                        this.conditionGroup = item.Key;
                        this.nextPageId = APP_DEFINE.PAGE_ID.STORY;
                        UtilComponent.SetLabel(this.lblButtonName, MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_STORY_BUTTON);
                    }
                    break;
            }
        }
    }

    #region [ﾎﾞﾀﾝ処理]

    /// <summary>転移ボタン</summary>
    public virtual void OnButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // If SetNextPageInfo chose no page, nextPageId keeps its default; no check is sent for
        // anything but LIVE or STORY, and the dialog still hides.
        switch (this.nextPageId)
        {
            case APP_DEFINE.PAGE_ID.LIVE:
                this.ApiUnlockCheck("stage/check/index", "stage_id", this.mUnlockData.StageId);
                break;
            case APP_DEFINE.PAGE_ID.STORY:
                this.ApiUnlockCheck("scenario/check/index", "story_id", this.mUnlockData.StoryId);
                break;
        }

        // Hides right after queuing the request; ApiSuccessUnlockCheck later handles the response
        // and still reads this dialog's nextPageId and conditionGroup.
        this.Hide();
    }

    /// <summary>解放条件判定を行う</summary>
    /// <param name="apiName">確認を行うAPI名</param>
    /// <param name="paramKey">API用パラメータキー</param>
    /// <param name="paramValue">API用パラメータ</param>
    private void ApiUnlockCheck(string apiName, string paramKey, int paramValue)
    {
        // Sends one parameter, either stage_id or story_id.
        IDictionary<object, object> param = new Dictionary<object, object>
        {
            {paramKey, paramValue},
        };

        ApiAccess access = new ApiAccess(apiName, param, this.ApiSuccessUnlockCheck);
        AppMgrs.access.AccessSet(access);
    }

    /// <summary>解放条件判定成功時</summary>
    /// <param name="access">アクセスクラス</param>
    /// <param name="resultData">サーバーから返却されたデータ</param>
    private void ApiSuccessUnlockCheck(Access access, AppData resultData)
    {
        // Only open_flg equal to 1 counts as open; any other number takes the confirmation path.
        bool openFlg = (int)resultData["action"]["open_flg"] == 1;
        if (openFlg == true)
        {
            switch (this.nextPageId)
            {
                case APP_DEFINE.PAGE_ID.LIVE:
                    MstStageData mStage = Cache.mst.GetMstStageDataOne(this.mUnlockData.StageId);

                    // ステージ詳細データ
                    MstStageGroupData mStageGroup = Cache.mst.stageGroup[mStage.stage_group_id];
                    // ライフが足りるかチェック
                    if (Cache.user.param.CheckHp(mStage.lost_hp) == false)
                    {
                        // Without enough life for the stage's lost_hp the transition is skipped.
                        return;
                    }
                    // Stage info is handed to MusicInterface before the scene change that opens
                    // the live select and friend select panels.
                    MusicInterface.Instance.SetLiveStageInfo(mStage, mStageGroup, APP_DEFINE.LIVE.STAGE_KIND.NORMAL);

                    AppMgrs.scene.NextMulti(
                        new LiveDisplayOption(),
                        new PanelDisplayOption[] {
                            new LiveSelectPanelDisplayOption(),
                            new LiveFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE),
                        });
                    break;
                case APP_DEFINE.PAGE_ID.STORY:
                    MstScenarioStoryData mScenarioStory = Cache.mst.scenarioStory[this.mUnlockData.StoryId];

                    //章セレクトパラメータ
                    Cache.storySelectData.mPart = Cache.mst.scenarioPart[mScenarioStory.partData.partId];
                    // The story's part, chapter and chapter image are stored in the shared
                    // storySelectData before the transition.
                    Cache.storySelectData.mChapter = mScenarioStory.chapterData;
                    Cache.storySelectData.chapterImageName = mScenarioStory.chapterData.chapterImageName;

                    // 年代記章選択画面へ
                    AppMgrs.scene.NextMulti(
                        new StoryPageDisplayOption(),
                        new PanelDisplayOption[] {
                            new ChapterSelectPanelDisplayOption(),
                            new StorySelectPanelDisplayOption()
                        });
                    break;
            }
        }
        else
        {
            // Not open: a confirm-type dialog explains the unmet group, and its OK button moves to
            // live select for RANK or LIVE or to chapter select for STORY; for any other group no
            // message or action is set.
            ButtonStandardDialogController ctrl = DialogManager.Show<ButtonStandardDialogController>(false);
            ctrl.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM);

            switch (this.conditionGroup)
            {
                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.RANK:
                    ctrl.SetMessage(MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_RANK_TEXT);
                    ctrl.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, _ =>
                    {
                        AppMgrs.scene.Next(new LiveDisplayOption(), new LiveSelectPanelDisplayOption());
                    });
                    break;

                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.LIVE:
                    ctrl.SetMessage(MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_STAGE_TEXT);
                    ctrl.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, _ =>
                    {
                        AppMgrs.scene.Next(new LiveDisplayOption(), new LiveSelectPanelDisplayOption());
                    });
                    break;

                case APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.STORY:
                    ctrl.SetMessage(MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_STORY_TEXT);
                    ctrl.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, _ =>
                    {
                        AppMgrs.scene.Next(new StoryPageDisplayOption(), new ChapterSelectPanelDisplayOption());
                    });
                    break;
            }
        }
    }

    /// <summary>[ライブに行く]ボタン</summary>
    public virtual void OnLiveButton()
    {
        // Both buttons go through OnButton, so the target is the page picked by SetNextPageInfo,
        // not the button that was pressed.
        this.OnButton();
    }

    /// <summary>[ストーリーを読む]ボタン</summary>
    public virtual void OnStoryButton()
    {
        this.OnButton();
    }

    #endregion //[ﾎﾞﾀﾝ処理]

    /// <summary>解放条件表示生成</summary>
    /// <param name="unlockCondition">条件Data群</param>
    protected virtual void CreateUnlockCondition(AppData unlockCondition)
    {
        int count = 0;

        // Rebuilt on each call so that states from an earlier build do not remain.
        unlockStatsDic = new Dictionary<APP_DEFINE.MST_UNLOCK.CONDITION_GROUP, bool>();
        foreach (AppData condition in unlockCondition)
        {
            ConditionsDataView cv = null;

            // True instantiates a new view per condition under the grid; false reuses the
            // inspector list by index, which then needs one view per condition.
            if (this.isCreateConditionDataView == true)
            {
                cv = PrefabBehaviour.Load<ConditionsDataView>(PREFAB_PATH.PARTS.STORY.CONDITIONS_DETAIL_DATA_VIEW, this.trConditionParent, null);
            }
            else
            {
                // 旧ストーリー専用
                // 条件文生成
                cv = this.conditionDataViewList[count];
            }

            var isClear = false;
            cv.Init(condition);
            // Flags are matched by position; e.g. flags [1, 0] with three conditions mark the
            // first cleared and the second not, and leave the third without a clear state,
            // recorded as false.
            if (this.lockedFlgList.Count > count)
            {
                isClear = this.lockedFlgList[count] != 0;
                cv.IsConditionsClaer(isClear);
            }

            cv.ViewWillApper();

            // Only the first condition of each group sets its entry; e.g. two LIVE conditions
            // flagged [0, 1] record LIVE as not cleared.
            if (!unlockStatsDic.ContainsKey(cv.unlockcConditionData.conditionGroup))
            {
                unlockStatsDic.Add(cv.unlockcConditionData.conditionGroup, isClear);
            }

            // Called for each condition, so if several carry stage data the last one's name and
            // difficulty remain.
            this.SetLiveInfo(cv.unlockcConditionData);

            ++count;
        }

        // Lays out the grid once, after all views are added.
        if (this.gridUnlockCondition != null)
        {
            this.gridUnlockCondition.Reposition();
        }
    }

    /// <summary>
    /// 解放条件にライブ情報入りがある場合のライブ情報をセット
    /// </summary>
    /// <param name="condtitionData"></param>
    protected virtual void SetLiveInfo(UnlockConditionApiData condtitionData)
    {
        // Returns when live info is switched off or the condition names no stage.
        if (!this.isSetLiveInfo || condtitionData.mStageData == null)
        {
            return;
        }

        //ライブ詳細
        UtilComponent.SetLabel(this.lblLiveName, condtitionData.stageName);
        UtilComponent.SetLabel(this.lblDifficulty, condtitionData.difficultyName);

        // 難易度
        if (this.difficultStarGrid != null)
        {
            this.difficultStarGrid.SetStar(condtitionData.mStageData.difficulty_id);
        }


    }
}
