/*
 * Extends the unlock check dialog for story content: when the unlock data's last condition is of
 * the scenario type, it fills the dialog from the special scenario stage master instead of the
 * base flow. SetData reads the clear results and retry flag, and the base SetData reads the master
 * ID. The base ViewActionPrep then calls the overridden Init, which chooses between base.Init and
 * ScenarioStageInfo. In scenario mode the condition views come from the inspector list rather than
 * prefabs. The live and story buttons then hand control back through decideAction with a flag
 * instead of sending the server check.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ストーリー解放判定ダイアログ
/// </summary>
public class StoryUnlockCheckDialogController : UnlockCheckDialogController
{
    /* --定数-- */

    /* --インスペクタ参照用-- */
    [HeaderAttribute("--ScenarioLive--")]
    public GameObject objItemInfo;
    /// <summary>アイテムアイコンスプライト</summary>
    public UISprite spItemInfo;
    /// <summary>「ライブ選択」テキスト</summary>
    public UILabel lblLiveButtonText;
    /// <summary>ライフ減少数テキスト</summary>
    public UILabel lblLostHp;

    /// <summary>
    /// Label for the read-story text; Init sets it on both paths.
    /// </summary>
    public UILabel lblRead;
    /// <summary>
    /// Shows how many story items the user holds for the last viewed part; only filled in scenario
    /// mode.
    /// </summary>
    public UILabel lblStoryItemCount;

    [SerializeField]
    public UILabel lblCharaMissionAttention;
    [SerializeField]
    public UILabel lblSkillApplyAttention;
    [SerializeField]
    public UIGrid gridAttentionLabel;

    /* --ダイアログ固有-- */
    /// <summary>特別ストーリーステージ解説チェックか？</summary>
    protected bool isScenarioStage = false;

    /// <summary>特別ストーリーステージマスタ</summary>
    protected MstScenarioStageData mScenarioStageData = null;

    /// <summary>リトライシナリオか？</summary>
    protected bool isRelease = false;

    /// <summary>
    /// Per-condition clear results from the caller, matched to condition views by index and
    /// condition type in the scenario path; never null after SetData.
    /// </summary>
    protected List<UnlockClearDataApiData> unlockClearDataList;

    /* --メソッド-- */

    #region implemented abstract members of DialogController

    /// <summary>プレハブパス</summary>
    public override string Path { get { return "Prefabs/Dialog/Story/StoryUnlockCheckDialog"; } }

    /// <summary>エリアを設定する</summary>
    public override DialogController SetData(params object[] args)
    {
        // 【0】解放判定確認済IDリスト
        this.isRelease = this.GetArgs<bool>(3, args);
        // Index 2 holds the clear results and index 3 the retry flag; base.SetData reads index 0
        // (unlock master ID) and index 1 (locked flags), so all four positions share one argument
        // array.
        this.unlockClearDataList = this.GetArgs<List<UnlockClearDataApiData>>(2, args);
        if (this.unlockClearDataList == null)
        {
            this.unlockClearDataList = new List<UnlockClearDataApiData>();
        }

        return base.SetData(args);
    }

    #endregion //implemented abstract members of DialogController

    /// <summary>初期化</summary>
    override public void Init()
    {
        // Stays -1 when there are no unlock conditions; otherwise the loop overwrites it, so only
        // the last condition's type decides the mode, e.g. types [1, SCENARIO] select scenario
        // mode while [SCENARIO, 1] do not.
        var type = -1;
        foreach (AppData item in this.mUnlockData.unlockCondition)
        {
            type = (int)item["type"];
        }

        UtilComponent.SetLabel(this.lblLiveButtonText, MST_MESSAGE.STORY.STORY_LIVE_SELECT);
        UtilComponent.SetLabel(this.lblRead, MST_MESSAGE.STORY.READ_STORY);
        // Must be set before base.Init or ScenarioStageInfo runs, because the overridden
        // CreateUnlockCondition and both button handlers branch on this flag.
        this.isScenarioStage = type == (int)APP_DEFINE.UNLOCK_TYPE.SCENARIO;
        if(this.isScenarioStage == false)
        {
            base.Init();
            return;
        }

        // Scenario mode fills the inspector's preassigned condition views instead of instantiating
        // prefabs.
        this.isCreateConditionDataView = false;

        this.ScenarioStageInfo();

        UtilComponent.SetActive(objItemInfo, true);

        // Scenario mode replaces the close button with the live button and its life cost label.
        UtilComponent.SetActive(objCloceButton, false);
        UtilComponent.SetActive(lblLostHp.gameObject, true);
        UtilComponent.SetActive(objLiveButton, true);

        // ジャンプアイテムを表示
        UtilComponent.SetSprite(spItemInfo, string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, mScenarioStageData.partId, (int)APP_DEFINE.STORY.STORY_ITEM.JUMP));

        // The read-story button is offered only for a retry scenario.
        UtilComponent.SetActive(objStoryButton, this.isRelease);
        UtilComponent.SetLabel(lblRead, MST_MESSAGE.STORY.READ_STORY);
        // Looks the count up by the user's last viewed part, so that part ID needs an entry in the
        // dictionary.
        UtilComponent.SetLabel(lblStoryItemCount, string.Format(MST_MESSAGE.ITEM.STORY_ITEM_HAVE_FORMAT, Cache.storySelectData.storyItemCountDic[Cache.kvsUser.lastViewPartId]));
    }


    /// <summary>特別ストーリマスタのステージIDからマスタを取ってステージ名を設定する</summary>
    protected void ScenarioStageInfo()
    {
        //リトライシナリオの時ステージIDがないので終了
        if (this.mUnlockData.StageId == -1)
        {
            // Leaves the stage labels, the condition views and mScenarioStageData as they were.
            return;
        }

        this.mScenarioStageData = Cache.mst.GetMstScenarioStageDataOne(this.mUnlockData.StageId);
        // Keyed by the stage's group ID; the group supplies the displayed stage name.
        MstScenarioStageGroupData stageGroupData = Cache.mst.scenarioStageGroupData[mScenarioStageData.stage_group_id];

        string detailText = string.Empty;

        //クリア条件の文章表示
        switch (mScenarioStageData.clearConditionType)
        {
            // The clear count is formatted into a one-time or a multiple-clears sentence; any
            // other clear type leaves the text empty.
            case APP_DEFINE.STORY.CLEAR_TYPE.ONCE:
                detailText = string.Format(MST_MESSAGE.STORY.SCENARIO_LIVE_CONNENCTION_TEXT, mScenarioStageData.clearConditionCount);
                break;
            case APP_DEFINE.STORY.CLEAR_TYPE.MULTIPLE:
                detailText = string.Format(MST_MESSAGE.STORY.SCENARIO_LIVE_CONNECTION_MULTIPLE_TEXT, mScenarioStageData.clearConditionCount);
                break;
        }

        // Each prefix is prepended, so with both set the text reads assist notice, then skill
        // notice, then clear condition.
        if (mScenarioStageData.skillApplyType != APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.NONE)
        {
            detailText = MST_MESSAGE.MST_UNLOCK.SKILL_APPLY_TYPE_MESSAGE_FORMAT[mScenarioStageData.skillApplyType] + detailText;
        }

        if (mScenarioStageData.assistUseType != APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.NONE)
        {
            detailText = MST_MESSAGE.MST_UNLOCK.ASSIST_USE_TYPE_MESSAGE_FORMAT[mScenarioStageData.assistUseType] + detailText;
        }

        UtilComponent.SetLabel(lblDetailText, detailText);
        UtilComponent.SetLabel(lblLiveName, stageGroupData.stageName);
        APP_DEFINE.LIVE.DIFFICULTY diff = UtilComponent.ConvertEnumVaule<APP_DEFINE.LIVE.DIFFICULTY>(mScenarioStageData.difficulty_label);
        UtilComponent.SetLabel(lblDifficulty, APP_DEFINE.LIVE.DEFFICULTY_NAME[diff]);

        // ライフ減少数表示
        int lostHp = mScenarioStageData.lost_hp;
        // A retry scenario costs retlyLostHp instead of lost_hp; e.g. a retry with retlyLostHp 5
        // shows (LIFE   -5). OnLiveButton makes the same choice when checking life.
        if (this.isRelease)
        {
            lostHp = mScenarioStageData.retlyLostHp;
        }
        UtilComponent.SetLabel(lblLiveButtonText, MST_MESSAGE.STORY.SCENARIO_LIVE_START);
        UtilComponent.SetLabel(lblLostHp, string.Format("(LIFE   -{0})", lostHp));

        if (this.difficultStarGrid != null)
        {
            this.difficultStarGrid.SetStar(mScenarioStageData.difficulty_id);
        }

        // 解放条件ビュー生成
        CreateUnlockCondition(mScenarioStageData.clearCondition);

        // クリア条件に登録された条件でチーム制約条件が含まれているかを確認
        bool existCharaCondition = false;
        // The loop stops at the first chara or team condition, so when both kinds exist only the
        // earlier one picks the attention message.
        bool existTeamCondition = false;
        for (int i = 0; i < this.conditionDataViewList.Count; i++)
        {
            if (this.conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_EXCLUDE || this.conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_INCLUDE)
            {
                existCharaCondition = true;
                break;
            }
            else if (this.conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_EXCLUDE || this.conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_INCLUDE)
            {
                existTeamCondition = true;
                break;
            }
        }

        // Hidden when neither kind of restriction is found, so text from an earlier setup is not
        // shown.
        UtilComponent.SetActive(lblCharaMissionAttention, existCharaCondition || existTeamCondition);
        if (existCharaCondition)
        {
            UtilComponent.SetLabel(this.lblCharaMissionAttention, MST_MESSAGE.MST_UNLOCK.LIVE_CHARA_INCLUDE_ATTENTION);
        }
        else if (existTeamCondition)
        {
            UtilComponent.SetLabel(this.lblCharaMissionAttention, MST_MESSAGE.MST_UNLOCK.LIVE_TEAM_INCLUDE_ATTENTION);
        }

        var existSkillApply = mScenarioStageData.skillApplyType != APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.NONE;
        UtilComponent.SetActive(lblSkillApplyAttention, existSkillApply);
        if (existSkillApply)
        {
            UtilComponent.SetLabel(lblSkillApplyAttention, MST_MESSAGE.MST_UNLOCK.SKILL_APPLY_TYPE_ATTENTION_FORMAT[mScenarioStageData.skillApplyType]);
        }

        if (this.gridAttentionLabel != null)
        {
            // Re-lays out the grid after the attention labels are shown or hidden.
            this.gridAttentionLabel.Reposition();
        }
    }

    /// <summary>
    /// 解放条件表示生成
    /// </summary>
    protected override void CreateUnlockCondition(AppData unlockCondition)
    {
        // Outside scenario mode the base builds the views from prefabs and records the group clear
        // states that SetNextPageInfo reads; this scenario path records neither those states nor
        // live info.
        if (this.isScenarioStage == false)
        {
            base.CreateUnlockCondition(unlockCondition);
            return;
        }

        // count indexes both the inspector view list and unlockClearDataList, so the view list
        // needs at least as many entries as there are conditions.
        int count = 0;
        foreach (AppData condition in unlockCondition)
        {
            // 条件文生成
            ConditionsDataView cv = this.conditionDataViewList[count];
            cv.Init(condition);

            ///特別スト＝リーのジャンプアイテムか条件アイテムかの表示
            cv.SetItemSprite(string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, mScenarioStageData.partId, (int)APP_DEFINE.STORY.STORY_ITEM.JUMP),
                string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, mScenarioStageData.partId, (int)APP_DEFINE.STORY.STORY_ITEM.CHECK));

            // クリア判定
            if (this.unlockClearDataList.Count > count)
            {
                bool isClear = false;
                // A result counts only if its condition type matches the view's; a mismatched type
                // at the same index shows the condition as not cleared, and conditions past the
                // end of the list get no clear state at all.
                if (this.unlockClearDataList[count].conditionType == cv.unlockcConditionData.conditionType)
                {
                    isClear = this.unlockClearDataList[count].isClearStatus;
                }

                cv.IsConditionsClaer(isClear);
            }

            cv.ViewWillApper();
            ++count;
        }
    }

    #region [ﾎﾞﾀﾝ処理]

    /// <summary>[ライブに行く]ボタン</summary>
    public override void OnLiveButton()
    {
        // The owned-character limit is checked before the mode branch, so it blocks both paths;
        // here it only plays a sound and returns.
        if (Cache.user.CheckOverCharaCount()){ AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE); return;} // 所持キャラオーバーのチェック
        if (this.isScenarioStage == false)
        {
            base.OnLiveButton();
            return;
        }
        //ライフが足りるかチェック
        int lostHp = mScenarioStageData.lost_hp;
        if (this.isRelease)
        {
            lostHp = mScenarioStageData.retlyLostHp;
        }
        // Stops without calling decideAction when the user lacks the life cost chosen above.
        if (Cache.user.param.CheckHp(lostHp) == false)
        {
            return;
        }

        if (this.decideAction != null)
        {
            // Passes false here, while OnStoryButton passes true to open the stage as an
            // explanation; the caller decides what each value does.
            this.decideAction(false);
        }
    }

    /// <summary>[ストーリーを読む]ボタン</summary>
    public override void OnStoryButton()
    {
        // Only the non-scenario path checks the character limit here; in scenario mode the story
        // button opens without it.
        if (this.isScenarioStage == false)
        {
            if (Cache.user.CheckOverCharaCount()) { AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE); return; } // 所持キャラオーバーのチェック
            base.OnStoryButton();
            return;
        }
        // 解説として開く
        if (this.decideAction != null)
        {
            this.decideAction(true);
        }
    }

    #endregion //[ﾎﾞﾀﾝ処理]
}
