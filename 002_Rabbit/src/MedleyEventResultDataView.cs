/*
 * Result screen for a medley event stage. InitEventDataView stores the score, loads the background
 * and title images, shows achieved or not-achieved marks for the combo, miss and score missions,
 * and hands the rest to the base result view. Update then drives a state machine: it waits for the
 * images, plays the opening animation, and counts up the score, the event points and the total
 * event points in turn. Each count's end callback starts the next one. After the last count, a
 * mission animation trigger fires when any mission was newly achieved; otherwise AllCountUpEnd
 * runs.
 */
using System;
using UnityEngine;
using static APP_DEFINE;

public class MedleyEventResultDataView : EventResultDataView
{


    /// <summary>加算表示スコア</summary>
    public CountUpLabel score;

    /// <summary>未達成のコンボミッション表示</summary>
    public UISprite sprComboInactive;

    /// <summary>達成済みのコンボミッション表示</summary>
    public UISprite sprComboActive;

    /// <summary>未達成のミスミッション表示</summary>
    public UISprite sprMissInactive;

    /// <summary>達成済みのミスミッション表示</summary>
    public UISprite sprMissActive;

    /// <summary>未達成のスコアミッション表示</summary>
    public UISprite sprScoreInactive;

    /// <summary>達成済みのスコアミッション表示</summary>
    public UISprite sprScoreActive;

    /// <summary>
    /// True when any of the three missions reports is_new equal to 1; it decides the branch taken
    /// in CheckMissionCrear.
    /// </summary>
    private bool isNewClear = false;
    private int scoreValue = 0;
    /// <summary>ミッション新規クリア時のアニメーショントリガ名</summary>
    public string strTrrigerMission = "isMissionNewCrear";

    public void InitEventDataView(
        OtoStageResult stageResult, PlayResultApiData resultApiData, MstEventStageData stageData, MstEventMedleyListData medleyListData, Action endEvent)
    {
        // Kept for the score count-up, which runs from 0 to this value once the opening animation
        // is active.
        scoreValue = stageResult.Score;

        backGroundImage.LoadImageName(string.Format( APP_DEFINE.FILE.EVENT.IMAGE_PATHS[ APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_BACK_MAIN ], stageData.eventId ));
        titleImage.LoadImageName(string.Format( APP_DEFINE.FILE.EVENT.IMAGE_PATHS[ APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_TITLE ], stageData.eventId ));

        AppData medleyData = resultApiData.medleyMissionData;
        // A status of 1 counts as achieved; any other value shows the not-achieved sprite.
        bool comboIsClear = ((int)medleyData["combo"]["status"] == 1)? true:false;
        bool missIsClear = ((int)medleyData["miss"]["status"] == 1)? true:false;
        bool scoreIsClear = ((int)medleyData["score"]["status"] == 1)? true:false;

        isNewClear = (((int)medleyData["combo"]["is_new"] == 1)||
            ((int)medleyData["miss"]["is_new"] == 1)||
            ((int)medleyData["score"]["is_new"] == 1))? true:false;
        // Each mission has an active and an inactive sprite, and exactly one of each pair is
        // shown.
        UtilComponent.SetActive(sprComboInactive, (!comboIsClear));
        UtilComponent.SetActive(sprComboActive, comboIsClear);
        UtilComponent.SetActive(sprMissInactive, (!missIsClear));
        UtilComponent.SetActive(sprMissActive, missIsClear);
        UtilComponent.SetActive(sprScoreInactive, (!scoreIsClear));
        UtilComponent.SetActive(sprScoreActive, scoreIsClear);

        // The base overload receives the event cost ratio from MusicInterface; Update waits on the
        // images loaded above.
        InitEventDataView(resultApiData, stageData, MusicInterface.Instance.eventCostRatioData, endEvent);
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        switch (state)
        {
        case STATE.START_OPEN_ANIM:
            // 画像読み込み完了まで待機する
            if (!backGroundImage.isAccess && !titleImage.isAccess)
            {
                openAnimator.SetBool(keyBoolOpen, true);
                state = STATE.PLAYING_OPEN_ANIM;
            }
            break;
        case STATE.PLAYING_OPEN_ANIM:
            {
                // 幕開けアニメーションが完了した
                AnimatorStateInfo stateInfo = openAnimator.GetCurrentAnimatorStateInfo(0);
                // Checks layer 0 of the animator for the state named animatoActiveState.
                if (stateInfo.IsName(animatoActiveState))
                {
                    score.InitCountUp(0, scoreValue, ScoreCountUpEnd);
                    state = STATE.COUNT_UPPING_SCORE;
                }
            }
            break;
        case STATE.COUNT_UPPING_SCORE:
            // 加算中にタップが入った
            if (Input.GetMouseButtonUp(0))
            {
                score.SkipCountUp();
            }
            break;
        case STATE.COUNT_UPPING_NOWPT:
            // 加算中にタップが入った
            if (Input.GetMouseButtonUp(0))
            {
                eventPoint.SkipCountUp();
            }
            break;
        case STATE.COUNT_UPPING_ALLPT:
            // 加算中にタップが入った
            if (Input.GetMouseButtonUp(0))
            {
                allEventPoint.SkipCountUp();
            }
            break;
        case STATE.WAIT_END:
            {
                // 終了アニメーションが完了したので、非表示にする
                AnimatorStateInfo stateInfo = openAnimator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(animatorEndState))
                {
                    // Once the closing animation reaches animatorEndState, the object is
                    // deactivated, which stops Update.
                    UtilComponent.SetActive(gameObject, false);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Chained from the score count-up; starts the event point count from 0 to ptGetEvent.
    /// </summary>
    private void ScoreCountUpEnd()
    {
        eventPoint.InitCountUp(0, ptGetEvent, CountUpEnd);
        state = STATE.COUNT_UPPING_NOWPT;
    }

    protected override void CountUpEnd()
    {
        // The event-skill row shows only when the skill ratio is above 0, while its label is
        // filled either way.
        UtilComponent.SetActive(objGetPtByEventSkillRoot, (eventApiData.ptRatioByEventSkil > 0));
        UtilComponent.SetLabel(lblGetPtByEventSkill, string.Format(MESSAGE_DEFINE.EVENT.GET_PT_BY_EVENT_SKILL, eventApiData.ptRatioByEventSkil));
        // The last count-up in the chain; when it ends, CheckMissionCrear runs.
        allEventPoint.InitCountUp(0, ptAllEvent, CheckMissionCrear);
        state = STATE.COUNT_UPPING_ALLPT;
    }

    /// <summary>
    /// ミッションクリアチェック
    /// </summary>
    private void CheckMissionCrear()
    {
        if (isNewClear)
        {
            // The new-clear branch only fires the animator trigger; AllCountUpEnd is not called
            // from here.
            openAnimator.SetTrigger(strTrrigerMission);
        }
        else
        {
            AllCountUpEnd();
        }
    }
}
