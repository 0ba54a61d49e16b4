/*
 * Shows one stage: its difficulty, HP cost, best score, rank image, combo icons, clear and
 * challenge counts. It also handles taps on the stage. One Init overload starts from master data
 * and looks up the user record by stage kind. The other starts from a user record and loads master
 * data through the overridable GetMstStageData. Both end in InitStageDataView, which runs
 * SetStageInfo, SetUserInfo, UpdateActiveStatus and InitCaller in that order. playableStatus then
 * decides the button state, the new marker, and whether a tap selects the stage or opens the
 * unlock dialog. costRatio multiplies the HP cost, and SetCostRatio reapplies both the label and
 * its shortage color.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class StageDataView : BaseDataView
{
    #region ラベル類
    public UILabel difficultyLabel;
    public UILabel difficultyStartCount;
    public DifficultStarGrid difficultyStarGrid;
    public UILabel needHeartLabel;
    public CountUpLabel bestScoreLabel;
    public UILabel bestScoreUILabel;
    /// <summary>
    /// When true, the best score uses the Util leading-zero format instead of formatBestScore.
    /// </summary>
    public bool scoreIsFormatLeading; //先頭ゼロにするかフラグ
    /// <summary>
    /// Passed to the leading format helper as the display digit count.
    /// </summary>
    public int scoreLeadingDispCount = 9;
    public UITexture rankTexture;
    public GameObject fullComboIcon;
    public GameObject perfectComboIcon;
    /// <summary>
    /// When true, a master combo hides the full combo icon so that only one icon shows.
    /// </summary>
    public bool isEitherIcon = false; // アイコンをFullComboかPerfectComboのどちらかを排他表示するかフラグ
    public UILabel clearCountLabel;
    public UILabel maxComboLabel;
    public UILabel challengeCountMax;
    public CountUpLabel challengeCountNow;
    public string formatneedHeart = "{0}";
    public string formatBestScore = "{0:#,0}";
    public string formatClearCount = "{0:D3}";
    public string formatMaxCombo = "{0:D3}";
    public string formatChallengeCount = "{0}";

    public GameObject newStageObject;

    public GameObject allChallengeClearObject;

    public ButtonAnimationComponent buttonDifficult;      // 動的に表示するし誤操作もあるのでSerializeFieldで定義しない

    #endregion

    /// <summary>
    /// Every widget listed here is tinted with the difficulty color. The array must be assigned,
    /// because foreach over a null array throws.
    /// </summary>
    public UIWidget[] difficultColorWidget;    // 全パーツで使用しているわけではないので、Serializeで入れる
    /// <summary>
    /// The override applies only when the difficulty label is a valid index into difficultColors.
    /// </summary>
    public bool isUseOriginalDifficultColor;   // Tower専用色を使うかどうか
    public Color[] difficultColors;            // Tower専用色
    /// <summary>
    /// Read by UpdateActiveStatus to set the button's selected state.
    /// </summary>
    public bool isSelected = false;

    protected System.Action<StageDataView> actionSelectStage;
    /// <summary>
    /// Decides the button state, the new-stage marker and the tap outcome.
    /// </summary>
    protected APP_DEFINE.LIVE.STAGE_STATUS playableStatus;
    /// <summary>
    /// Holds the last shortage state so that UpdateHpLabelColor repaints only when it changes.
    /// </summary>
    protected bool isShortHp = false;
    public MstStageData mstStageData { get; protected set; }
    public UserStageData userStageData { get; protected set; }

    /// <summary>
    /// Multiplier for the HP cost shown and checked, defaulting to 1.
    /// </summary>
    protected int costRatio = 1;

    /// <summary>
    /// Overridable source of master data for the user-record Init overload.
    /// </summary>
    protected virtual MstStageData GetMstStageData(int stage_id)
    {
        return Cache.mst.GetMstStageDataOne(stage_id);
    }

    public virtual void Init(MstStageData mstStage, 
        bool isActive = true, 
        Action<StageDataView> actionSelectStage = null,
        GameObject caller = null)
    {
        mstStageData = mstStage;
        // isActive only sets the starting status. CheckUserStageData replaces it whenever a user
        // record exists.
        playableStatus = isActive ?
            APP_DEFINE.LIVE.STAGE_STATUS.PLAYABLE : APP_DEFINE.LIVE.STAGE_STATUS.UNPLAYABLE;

        this.CheckUserStageData(mstStage);

        InitStageDataView(actionSelectStage, caller);
    }

    protected virtual void CheckUserStageData(MstStageData mstStage)
    {
        // Cleared first so that a record from an earlier Init is never kept.
        userStageData = null;
        //通常ライブ
        switch (mstStage.stageKind)
        {
            // Only NORMAL and EVENT stages look up a user record. Any other kind keeps a null
            // record and the status taken from isActive.
            case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
                if (Cache.user.stage.ContainsKey(mstStage.stage_id))
                {
                    userStageData = Cache.user.stage[mstStage.stage_id];
                    // The record stores the status as an int, which Enum.ToObject converts to
                    // STAGE_STATUS.
                    playableStatus = (APP_DEFINE.LIVE.STAGE_STATUS)System.Enum.ToObject(typeof(APP_DEFINE.LIVE.STAGE_STATUS), userStageData.status);
                }
                break;
            //イベント
            case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
                if (Cache.user.eventStage.ContainsKey(mstStage.stage_id))
                {
                    userStageData = Cache.user.eventStage[mstStage.stage_id];
                    playableStatus = (APP_DEFINE.LIVE.STAGE_STATUS)System.Enum.ToObject(typeof(APP_DEFINE.LIVE.STAGE_STATUS), userStageData.status);
                }
                break;
        }
    }

    public void Init(UserStageData userStage,
        bool isActive = true,
        Action<StageDataView> actionSelectStage = null,
        GameObject caller = null)
    {
        userStageData = userStage;
        playableStatus = (APP_DEFINE.LIVE.STAGE_STATUS)System.Enum.ToObject(
                                        typeof(APP_DEFINE.LIVE.STAGE_STATUS), userStageData.status);
        mstStageData = GetMstStageData(userStage.stageId);

        // Any clear count above 0 forces CLEARED, whatever status the record stores.
        if (userStageData != null &&
            userStageData.clearCount > 0)
            playableStatus = APP_DEFINE.LIVE.STAGE_STATUS.CLEARED;

        InitStageDataView(actionSelectStage, caller);
    }

    // 発表会がここで一本化してないので独自処理しているが、
    // ファンミができたら新システムのstageを使用するかもなので、
    // それまではプロジェクト共通関数は最小単位にしておく。。
    protected void InitStageDataView(Action<StageDataView> actionSelectStage = null, 
        GameObject caller = null)
    {
        // The callback is stored first and InitCaller runs last, after every label and the button
        // state are set.
        this.actionSelectStage = actionSelectStage;
        SetStageInfo();
        SetUserInfo();
        UpdateActiveStatus();
        InitCaller(caller);
    }

    /// <summary>
    /// Compares each new value with the stored record, or with 0 when there is none, and rewrites
    /// only the labels that improve. For example, with a stored maxScore of 50000, a highScore of
    /// 48000 leaves the score labels untouched. The record itself is not updated.
    /// </summary>
    public void UpdateHighScore(int highScore, int maxCombo, int clearCount)
    {
        int highestScore = 0;
        int highestCombo = 0;
        int highestClearCount = 0;

        if (userStageData != null)
        {
            highestScore = userStageData.maxScore;
            highestCombo = userStageData.maxCombo;
            highestClearCount = userStageData.clearCount;
        }

        if (highScore > highestScore)
        {
            //自己ベストラベル
            if (this.bestScoreLabel != null)
            {
                this.bestScoreLabel.enabled = true;
                // The count-up always starts from 0 up to the new high score.
                this.bestScoreLabel.InitCountUp(0, highScore);
            }
            // This label gets the raw number, with neither formatBestScore nor the leading format.
            UtilComponent.SetLabel(this.bestScoreUILabel, highScore);
        }

        if (maxCombo > highestCombo)
        {
            // 最大コンボ数
            UtilComponent.SetLabel(this.maxComboLabel, string.Format(this.formatMaxCombo, maxCombo));
        }

        if (clearCount > highestClearCount)
        {
            // クリア回数
            UtilComponent.SetLabel(this.clearCountLabel, string.Format(this.formatClearCount, clearCount));
        }
    }

    protected virtual void SetStageInfo()
    {
        #region 難易度
        string difficultStr;
        Color difficultColor = Color.white;
        // The master data stores the difficulty as an int, so each case casts the enum value for
        // the comparison.
        switch (mstStageData.difficulty_label)
        {
            case (int)APP_DEFINE.LIVE.DIFFICULTY.EASY:
                difficultStr = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.EASY];
                difficultColor = APP_DEFINE.COLOR.btnBaseColorYellowGreen;
                break;
            case (int)APP_DEFINE.LIVE.DIFFICULTY.NORMAL:
                difficultStr = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.NORMAL];
                difficultColor = APP_DEFINE.COLOR.btnBaseColorGreen;
                break;
            case (int)APP_DEFINE.LIVE.DIFFICULTY.HARD:
                difficultStr = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.HARD];
                difficultColor = APP_DEFINE.COLOR.btnBaseColorBlue;
                break;
            case (int)APP_DEFINE.LIVE.DIFFICULTY.EXPERT:
                difficultStr = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.EXPERT];
                difficultColor = APP_DEFINE.COLOR.btnBaseColorPink;
                break;
            // An unknown difficulty returns before any label, HP cost or color is set, so those
            // widgets keep their earlier content.
            default:
                // 配信側が存在しないIDを指定している場合に使えない値でも表示処理を行うのを避ける
                return;
        }

        // The override replaces the built-in color only when enabled and when the label is below
        // difficultColors.Length. Otherwise the color from the switch stays.
        if (isUseOriginalDifficultColor && mstStageData.difficulty_label < difficultColors.Length)
        {
            difficultColor = difficultColors[mstStageData.difficulty_label];
        }

        // 難易度名テキスト
        UtilComponent.SetLabel(difficultyLabel, difficultStr);
        // 難易度ID(難易度テキストに+nしている数値 )
        UtilComponent.SetLabel(difficultyStartCount, mstStageData.difficulty_id.ToString());
        // 難易度ゲージ

        if (this.difficultyStarGrid != null) this.difficultyStarGrid.SetStar(mstStageData.difficulty_id);
        #endregion

        // 消費体力
        SetUsePoint();

        // 難易度ごとの色分。
        SetBgWidgetColor(difficultColor);
    }

    protected virtual void SetUsePoint() 
    {
        // The cost is lost_hp times costRatio, for example 10 with a ratio of 2 shows "20".
        UtilComponent.SetLabel(needHeartLabel, string.Format(formatneedHeart, (mstStageData.lost_hp * costRatio).ToString()));
    }

    protected virtual void SetBgWidgetColor(Color difficultColor)
    {
        foreach (UIWidget difficultWidget in difficultColorWidget)
        {
            UtilComponent.SetWidgetColor(difficultWidget, difficultColor);
        }
    }

    protected void SetUserInfo()
    {
        // An unplayed stage shows zeros for score, combo and clears, the NoRank image and no combo
        // icons.
        if (userStageData == null)    // 未プレイのステージ
        {
            if (this.bestScoreLabel != null) this.bestScoreLabel.InitCountUp(0, 0);

            // Zero is also written in the leading format so that the row lines up with played
            // stages.
            if (scoreIsFormatLeading)
            {
                UtilComponent.SetLabel(this.bestScoreUILabel,
                              Util.GetLeadingAndSeparatFormatValue(0, scoreLeadingDispCount, 3, ",", "0", false));
            }
            else
            {
                UtilComponent.SetLabel(this.bestScoreUILabel, string.Format(this.formatBestScore, 0));
            }

            UtilComponent.SetLabel(this.maxComboLabel, string.Format(this.formatMaxCombo, 0));
            UtilComponent.SetLabel(this.clearCountLabel, string.Format(this.formatClearCount, 0));

            if (this.rankTexture != null)
            {
                rankTexture.color = Color.white;
                rankTexture.mainTexture = Resources.Load(PREFAB_PATH.PARTS.LIVE.GET_RANK_IMAGE_FOLDER + "NoRank")
                                            as Texture;
                rankTexture.MakePixelPerfect();
            }

            if (this.challengeCountNow != null) this.challengeCountNow.InitCountUp(0, 0);
            UtilComponent.SetActive(this.fullComboIcon, false);
            UtilComponent.SetActive(this.perfectComboIcon, false);
        }
        else
        {
            if (this.bestScoreLabel != null)
            {
                this.bestScoreLabel.enabled = true;
                this.bestScoreLabel.InitCountUp(0, userStageData.maxScore);
            }

            if (scoreIsFormatLeading)
            {
                SetLabel(bestScoreUILabel,
                    Util.GetLeadingAndSeparatFormatValue(userStageData.maxScore, scoreLeadingDispCount, 3));
            }
            else
            {
                UtilComponent.SetLabel(bestScoreUILabel, string.Format(formatBestScore, userStageData.maxScore));
            }

            UtilComponent.SetLabel(this.maxComboLabel, string.Format(this.formatMaxCombo, userStageData.maxCombo));
            UtilComponent.SetLabel(this.clearCountLabel, string.Format(this.formatClearCount, userStageData.clearCount));

            if (this.rankTexture != null)
            {
                this.rankTexture.color = Color.white;
                // The rank image is loaded from Resources by the record's grade sprite name.
                this.rankTexture.mainTexture = Resources.Load(
                                            PREFAB_PATH.PARTS.LIVE.GET_RANK_IMAGE_FOLDER + userStageData.gradeSpriteName)
                                            as Texture;
                this.rankTexture.MakePixelPerfect();
            }

            // Used as the shown maximum. UpdateActiveStatus compares with the same 12 for the
            // all-clear marker.
            const int CHALLENGE_MAX_COUNT = 12;

            UtilComponent.SetLabel(this.challengeCountMax, CHALLENGE_MAX_COUNT.ToString());
            if (this.challengeCountNow != null)
            {
                this.challengeCountNow.InitCountUp(0, userStageData.challengeCount);
            }

            // In exclusive mode a master combo shows only the perfect icon. Otherwise both icons
            // can show at once.
            if (isEitherIcon)
            {
                UtilComponent.SetActive(this.fullComboIcon, userStageData.isFullCombo && !userStageData.isMasterCombo);
                UtilComponent.SetActive(this.perfectComboIcon, userStageData.isMasterCombo);
            }
            else
            {
                UtilComponent.SetActive(this.fullComboIcon, userStageData.isFullCombo);
                UtilComponent.SetActive(this.perfectComboIcon, userStageData.isMasterCombo);
            }
        }
    }

    /// <summary>
    /// Sets the button's active and selected state from playableStatus; any status outside the four
    /// listed leaves the button as it was. It then sets the new-stage marker and the all-challenge
    /// marker.
    /// </summary>
    public void UpdateActiveStatus()
    {
        if (this.buttonDifficult != null)
        {
            switch (playableStatus)
            {
                case APP_DEFINE.LIVE.STAGE_STATUS.PLAYABLE:
                case APP_DEFINE.LIVE.STAGE_STATUS.UNCLEARED:
                case APP_DEFINE.LIVE.STAGE_STATUS.CLEARED:
                    buttonDifficult.OnButtonActivate(true);
                    buttonDifficult.OnButtonSelect(isSelected);
                    break;
                case APP_DEFINE.LIVE.STAGE_STATUS.UNPLAYABLE:
                    buttonDifficult.OnButtonActivate(false);
                    buttonDifficult.OnButtonSelect(false);
                    break;
            }
        }

        // The new marker shows for a stage that is not unplayable and has never been cleared,
        // meaning no record or a clear count of 0.
        var newStageFlag = playableStatus != APP_DEFINE.LIVE.STAGE_STATUS.UNPLAYABLE && ( userStageData == null || userStageData.clearCount == 0);
        UtilComponent.SetActive(this.newStageObject, newStageFlag);

        if (allChallengeClearObject != null)
        {
            // The all-clear marker shows once the record's challenge count reaches 12.
            var allChallengeClearFlag = userStageData != null && userStageData.challengeCount >= 12 ? true : false;
            UtilComponent.SetActive(allChallengeClearObject, allChallengeClearFlag);
        }
    }

    /// <summary>
    /// A playable stage with a callback is handed to the callback. Otherwise, including a playable
    /// stage with no callback, the unlock dialog opens for the stage's unlockId, unless IsProcess
    /// returns true.
    /// </summary>
    public void OnPushStageButton()
    {
        if (playableStatus != APP_DEFINE.LIVE.STAGE_STATUS.UNPLAYABLE &&
            this.actionSelectStage != null)
        {
            this.actionSelectStage(this);
        }
        else
        {
            // ステージがアンロックされてない場合はアラート出すのみ
            if (this.IsProcess(true, true, true, true)) return;

            DialogManager.Show<UnlockCheckDialogController>(false)
                .SetTitle(MST_MESSAGE.MST_UNLOCK.LIVE)
                .SetData(new object[] { mstStageData.unlockId });
        }
    }

    /// <summary>
    /// Compares the scaled HP cost with the player's HP capped at hpMax. For example, currentHp 120
    /// and hpMax 100 give 100, and a cost of 30 with a ratio of 4 gives 120, which is short, so the
    /// label turns red.
    /// </summary>
    public virtual void UpdateHpLabelColor()
    {
        if (this.mstStageData == null) return;

        int ownHp = Cache.user.param.currentHp <= Cache.user.param.hpMax ?
        Cache.user.param.currentHp :
        Cache.user.param.hpMax;

        bool isShortHp = this.mstStageData.lost_hp * this.costRatio > ownHp;
        // Returns early when the state is unchanged. Because isShortHp starts false, a first call
        // with enough HP leaves the label's color as it was.
        if (this.isShortHp == isShortHp) return;
        this.isShortHp = isShortHp;

        Color color = isShortHp ? APP_DEFINE.COLOR.red : APP_DEFINE.COLOR.white;
        UtilComponent.SetWidgetColor(needHeartLabel, color);
    }

    /// <summary>
    /// Updates the ratio, then recomputes the cost label and its shortage color in that order.
    /// </summary>
    public void SetCostRatio(int costRatio)
    {
        this.costRatio = costRatio;
        this.SetUsePoint();
        this.UpdateHpLabelColor();
    }

}
