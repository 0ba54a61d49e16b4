/*
 * Holds a read-only snapshot of play counters such as score, combo and judgment counts, plus event
 * skill effect values keyed by skill type. All values come in through the constructor. Its
 * defaults give a zeroed state with isFullCombo set to true.
 */
using System.Collections.Generic;
using Rabbit.Data;

public class MedleyMidScoreData {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MedleyMidScoreData(int score = 0, int combo = 0, int maxCombo = 0, int perfectCount = 0, int goodCount = 0, int totalGoodCount = 0
                         , int badCount = 0, int missCount = 0, int encoreReachScore = 0, bool isFullCombo = true
                         , IDictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, int> eventSkillEffectValues = null ){
        // Values are stored as given with no range checks, so negative counts or a combo above
        // maxCombo are kept as they are.
        this.score = score;
        this.combo = combo;
        this.maxCombo = maxCombo;
        this.perfectCount = perfectCount;
        this.goodCount = goodCount;
        this.totalGoodCount = totalGoodCount;
        this.badCount = badCount;
        this.missCount = missCount;
        this.encoreReachScore = encoreReachScore;
        this.isFullCombo = isFullCombo;
        // A null argument keeps the empty dictionary from the field initializer, so
        // eventSkillEffectValues is not null after construction. A non-null argument is stored as
        // that same dictionary, not a copy. Unlike the properties, this member is a public
        // writable field.
        if(eventSkillEffectValues != null) {
            this.eventSkillEffectValues = eventSkillEffectValues;
        }
    }

    //==========================================================================================
    // パラメータ:
    //==========================================================================================

    /// <summary>
    /// スコア
    /// </summary>
    public int score { get; private set; }

    /// <summary>
    /// コンボ
    /// </summary>
    public int combo { get; private set; }

    /// <summary>
    /// 最大コンボ
    /// </summary>
    public int maxCombo { get; private set; }

    /// <summary>
    /// Perfectカウント
    /// </summary>
    public int perfectCount { get; private set; }

    /// <summary>
    /// Goodカウント
    /// </summary>
    public int goodCount { get; private set; }

    /// <summary>
    /// トータル・Goodカウント
    /// </summary>
    public int totalGoodCount { get; private set; }

    /// <summary>
    /// Badカウント
    /// </summary>
    public int badCount { get; private set; }

    /// <summary>
    /// Missカウント
    /// </summary>
    public int missCount { get; private set; }

    /// <summary>
    /// アンコール突入スコア
    /// </summary>
    public int encoreReachScore { get; private set; }

    /// <summary>
    /// フルコンボ可否
    /// </summary>
    public bool isFullCombo { get; private set; }

    /// <summary>
    /// イベントスキルキャッシュ
    /// </summary>
    public IDictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, int> eventSkillEffectValues = new Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, int>();
}
