/*
 * Shows one daily mission sticky and steps it through its rank animation. InitSticky reads the
 * user's and the server's rank and fills in color, title and mission text. After that, currentRank
 * climbs from the user rank toward the server rank. The animator's calls into CheckClear,
 * CheckNext, MoveNext and OnTapScreen use isSkip and isAllClear to decide whether it pauses,
 * advances to the next rank or ends on complete.
 */
using UnityEngine;

public class StickyDataView : ItemInfoDataView
{
    public UILabel lblTitle;
    public UILabel lblMission;
    public UILabel lblLastCount;
    public UISprite spSeal;
    public GameObject objCleard;
    public TweenScale twLastCountLabel;
    public Animator animator;

    private System.Action pauseCallback;
    private UserDailyMissionData userDailyMissionData;
    private MstMissionRankData mstMissionRankData;
    private APP_DEFINE.DAILY_MISSION.MISSION_STATE missionState;

    /// <summary>
    /// Animator parameter names: the integer state and the clear trigger.
    /// </summary>
    readonly string strMissionState = "missionState";
    readonly string strClearTrigger = "clear";
    /// <summary>
    /// serverRank is the rank the server reports; currentRank is the rank on display, starting at
    /// the user's rank.
    /// </summary>
    private int serverRank;
    private int currentRank;
    private bool isSkip = false;
    private bool isAllClear = false;

    public void InitSticky(UserDailyMissionData userDailyMissionData, int index)
    {
        this.userDailyMissionData = userDailyMissionData;
        mstMissionRankData = Cache.mst.mstDailyMissionRank[this.userDailyMissionData.missionRankId];
        AppDataDump.DumpData(userDailyMissionData.appData);
        AppDataDump.DumpData(mstMissionRankData.appData);

        serverRank = userDailyMissionData.serverRank;
        currentRank = userDailyMissionData.userRank;

        CheckFirstClearState();
        UtilComponent.SetActive(objCleard, isAllClear);

        spSeal.color = APP_DEFINE.COLOR.dailyMissionStickyColorList[index]; // 色(0～6)
        UtilComponent.SetLabel(lblTitle, mstMissionRankData.mstCategoryData.title);
        SetMissionLabel();
    }

    private void SetMissionLabel()
    {
        // Rank data is reloaded for currentRank, so after CheckNext the text shows the new rank.
        mstMissionRankData = Cache.mst.GetTargetRankData(userDailyMissionData.categoryId, currentRank);
        string countText = string.Format(MST_MESSAGE.DAILY_MISSION_EVENT.DAILY_MISSION_COUNT_TEXT, userDailyMissionData.norma, mstMissionRankData.mstCategoryData.unit);
        // Two-step format: the category description fills the description template, and the
        // norma-and-unit text then fills that result's slot.
        var description = string.Format(MST_MESSAGE.DAILY_MISSION_EVENT.DAILY_MISSION_DESCRIPTION_TEXT,
                                         mstMissionRankData.mstCategoryData.description
            );
        UtilComponent.SetLabel(lblMission, string.Format(description, countText));

        // ランクがサーバーゆーざーRANKと一致しているときのみ残カウントを表示する。
        var lastCount = 0;
        if (currentRank == serverRank)
        {
            lastCount = userDailyMissionData.lastCount;
        }

        // クリア表示
        if (lastCount == 0)
        {
            UtilComponent.SetLabel(lblLastCount, MST_MESSAGE.DAILY_MISSION_EVENT.DAILY_MISSION_CLEAR);
            // A rank below serverRank counts as cleared and shows the clear label, which pulses
            // unless the whole mission is cleared.
            if (isAllClear == true)
            {
                SetTweenLastCountLabel(false);
            }
            else
            {
                SetTweenLastCountLabel(true);
            }
        }
        else
        {
            UtilComponent.SetLabel(lblLastCount, string.Format(MST_MESSAGE.DAILY_MISSION_EVENT.DAILY_MISSION_LAST_COUNT, lastCount, mstMissionRankData.mstCategoryData.unit));
            SetTweenLastCountLabel(false);
        }

        // アイテムデータ表示
        var index = userDailyMissionData.itemIndexList[currentRank - 1];

        // Ranks are 1-based, so rank 2 takes itemIndexList[1]. The reward is shown only when the
        // rank data has one for that index.
        if (mstMissionRankData.RewardItemData(index) != null)
        {
            SetItemLabel(mstMissionRankData.RewardItemData(index));
        }
    }

    private void SetTweenLastCountLabel(bool isTween)
    {
        // Scale is reset so a stopped pulse does not leave the label mid-scale.
        lblLastCount.transform.localScale = Vector3.one;
        twLastCountLabel.enabled = isTween;
    }

    /// <summary>
    /// MissionAnimatorControllerで登録するPauseを登録しておく
    /// </summary>
    public void SetPauseCallback(System.Action callback)
    {
        pauseCallback = callback;
    }

    protected override void SetPixelPerfect()
    {
        // Overrides the base with a no-op.
        return;
    }

    private void CheckFirstClearState()
    {
        // isSkip is set when the shown rank is the server rank with count remaining, which makes
        // CheckClear and OnTapScreen return early. On first display, all clear comes from the
        // server's isComplete.
        if (currentRank == serverRank && userDailyMissionData.lastCount > 0)
        {
            isSkip = true;
        }
        if (userDailyMissionData.isComplete == true)
        {
            isAllClear = true;
        }
    }

    private void CheckClearState()
    {
        // Later checks treat the mission as all clear once currentRank has passed maxRank with no
        // count left. Neither flag is ever reset to false.
        if (currentRank == serverRank && userDailyMissionData.lastCount > 0)
        {
            isSkip = true;
        }
        if (currentRank > userDailyMissionData.maxRank && userDailyMissionData.lastCount == 0)
        {
            isAllClear = true;
        }
    }

    private bool CheckAllClear()
    {
        // All clear when the last rank is shown with no count left; for example, maxRank 3,
        // currentRank 3 and lastCount 0.
        if (currentRank == userDailyMissionData.maxRank && userDailyMissionData.lastCount == 0)
        {
            isAllClear = true;
        }
        return isAllClear;
    }

    /// <summary>
    /// フラグがたってない場合はAnimatorをPauseにする
    /// </summary>
    public void CheckClear()
    {
        CheckClearState();
        if (isAllClear == true || isSkip == true)
        {
            return;
        }
        // Sets the WAIT state and calls pauseCallback, so SetPauseCallback must have been called
        // before this.
        missionState = APP_DEFINE.DAILY_MISSION.MISSION_STATE.WAIT;
        animator.SetInteger(strMissionState, (int)missionState);
        pauseCallback();
    }

    public void CheckNext()
    {
        // Below the server rank the state is always NEXT. At or above it, a finished last rank
        // gives COMPLETE and stops the pulse. Example: user rank 1 and server rank 3 give NEXT and
        // currentRank 2.
        if (currentRank < serverRank)
        {
            missionState = APP_DEFINE.DAILY_MISSION.MISSION_STATE.NEXT;
        }
        else if (CheckAllClear())
        {
            SetTweenLastCountLabel(false);
            missionState = APP_DEFINE.DAILY_MISSION.MISSION_STATE.COMPLETE;
        }
        else
        {
            missionState = APP_DEFINE.DAILY_MISSION.MISSION_STATE.NEXT;
        }

        // The rank advances and the labels refresh unless the mission is all clear.
        if (isAllClear == false)
        {
            currentRank++;
            SetMissionLabel();
        }
    }

    public void MoveNext()
    {
        // Applies the state chosen by the last CheckNext, so CheckNext must run first.
        animator.SetInteger(strMissionState, (int)missionState);
    }

    /// <summary>
    /// ControllerBase.OnTouch@MissionAnimatorControllerで呼ばれる
    /// </summary>
    public void OnTapScreen()
    {
        if (isAllClear == true || isSkip == true)
        {
            return;
        }

        // The clear trigger fires only while the shown rank has not passed the server rank.
        if (currentRank <= serverRank)
        {
            animator.SetTrigger(strClearTrigger);
        }
    }

    public void OnButton()
    {
        // For a daily event or arousal target, a lock check that returns true stops here;
        // otherwise the scene moves to the category's page, parameters and panels.
        if ((mstMissionRankData.mstCategoryData.pageId == APP_DEFINE.PAGE_ID.DAILY_EVENT) && Cache.user.ShowCheckDialogIfDailyEventLocked()) return;
        if (mstMissionRankData.mstCategoryData.panelIds.ContainsKey(APP_DEFINE.PANEL_ID.CHARA_AROUSAL_BASE_LIST) && Cache.user.ShowCheckDialogIfArousalLocked()) return;
        AppMgrs.scene.NextMulti(mstMissionRankData.mstCategoryData.pageId, mstMissionRankData.mstCategoryData.pageParam, mstMissionRankData.mstCategoryData.panelIds, true);
    }
}
