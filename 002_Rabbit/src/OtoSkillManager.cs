/*
 * Sorts the equipped skills by when they trigger, then runs them during a song and applies their
 * effects to tap judgement and score. Initialize must run first, because it creates every list and
 * dictionary. When a trigger fires (game start, combo or perfect counts, elapsed time, attribute
 * or fever events), the skill is handed to the game's ReserveSkillEffect with AddSkill as the
 * callback. AddSkill starts the skill's effects and puts them in performingEffects. On each call,
 * UpdateSkillInfomation checks whether running effects have ended, lets only one effect per
 * duplication key stay in force, refreshes icons, and removes inactive effects. CheckTapSkill and
 * CheckScoreUpSkill read the running effects when notes are judged, and FactorResultSkill scores
 * the full-combo and perfect-combo skills at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 楽曲中のスキル関係の処理を担当するクラス
/// </summary>
public class OtoSkillManager
{
    /// <summary>
    /// ゲーム本体クラス
    /// </summary>
    private OtoGame _game;

    /// <summary>
    /// ゲーム開始時に発動するスキルリスト
    /// </summary>
    protected List<MstSkillData> startSkills;

    /// <summary>
    /// 一定回数成功で発動するスキルリスト
    /// </summary>
    protected List<MstSkillData> comboSkills;

    /// <summary>
    /// 一定回数パーフェクトで発動するスキルリスト
    /// </summary>
    protected List<MstSkillData> perfectSkills;

    /// <summary>
    /// 曲中、攻撃ゲージなどに合わせて発動スキルリスト
    /// </summary>
    protected List<MstSkillData> updateSkills;

    /// <summary>
    /// 結果画面で計算に使用するスキルリスト
    /// </summary>
    protected List<MstSkillData> resultSkills;

    /// <summary>
    /// ブローチコンボによる発動スキルリスト
    /// </summary>
    protected List<MstBroochSkillData> broochComboSkills;

    /// <summary>
    /// 実行中の効果リスト
    /// </summary>
    protected List<EffectData> performingEffects;

    /// <summary>
    /// ワイド判定有効スキルがあるかどうか
    /// </summary>
    public bool HasJudgeWide { get; private set; }

    /// <summary>
    /// 効果重複チェック用
    /// </summary>
    private Dictionary<int, bool> effectDuplicationCount;

    /// <summary>
    /// 効果重複Key
    /// </summary>
    private List<int> effectDuplicationKey;

    /// <summary>
    /// 実行中のスキルのアイコン
    /// </summary>
    private Dictionary<MstSkillData, OtoSkillIcon> performingSkillIcon;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="game">親クラスのOtoGame</param>
    /// <param name="userSkills">セットしたスキルリスト</param>
    public void Initialize(OtoGame game, List<MstSkillData> userSkills)
    {
        this._game = game;

        startSkills = new List<MstSkillData>();
        comboSkills = new List<MstSkillData>();
        perfectSkills = new List<MstSkillData>();
        updateSkills = new List<MstSkillData>();
        resultSkills = new List<MstSkillData>();
        broochComboSkills = new List<MstBroochSkillData>();
        performingEffects = new List<EffectData>();
        effectDuplicationCount = new Dictionary<int, bool>();
        effectDuplicationKey = new List<int>();
        performingSkillIcon = new Dictionary<MstSkillData, OtoSkillIcon>();

        // A null skill list is treated as no skills, so every trigger list stays empty.
        if (userSkills == null) userSkills = new List<MstSkillData>();
        // This flag is computed from all equipped skills before they are sorted, so it is set
        // whatever the skill's activation type is.
        HasJudgeWide = userSkills.Any(e => e.effectKind == MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE || e.effectKind == MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE_AND_SCORE_DOWN);

        AppDebug.Log(" ----------- CheckUseSkill ----------- ");
        foreach (MstSkillData skill in userSkills)
        {
            AppDebug.Log("skillID:" + skill.skillId + "skillName:" + skill.name + "[" + skill.activateType + ":" + skill.activateValue + "]" +
                                        skill.mainEffect.effectType + ": isAssit=" + skill.isScreenIcon + "");
            // An activation type not named below, such as brooch combo count, puts the skill in no
            // list, so it is never triggered from here.
            switch (skill.activateType)
            {
                case MstSkillData.ACTIVATE_TYPE.GAME_START:
                    startSkills.Add(skill);
                    break;
                case MstSkillData.ACTIVATE_TYPE.COMBO_COUNT:
                    comboSkills.Add(skill);
                    break;
                case MstSkillData.ACTIVATE_TYPE.PERFECT_COUNT:
                    perfectSkills.Add(skill);
                    break;
                case MstSkillData.ACTIVATE_TYPE.PASS_TIME:
                case MstSkillData.ACTIVATE_TYPE.ATTRIBUTE_EVENT:
                case MstSkillData.ACTIVATE_TYPE.FEVER_EVENT:
                    updateSkills.Add(skill);
                    break;
                case MstSkillData.ACTIVATE_TYPE.FULL_COMBO:
                case MstSkillData.ACTIVATE_TYPE.PERFECT_COMBO:
                    resultSkills.Add(skill);
                    break;
            }

            // Skills whose main effect reacts to change events get their icon started now, before
            // any trigger has fired.
            if (skill.mainEffect.isChangeEventSkill)
            {
                var icon = OtoStage.Instance.GetSkillIcon(skill, skill.isScreenIcon);
                if (icon != null)
                {
                    icon.StartSkillIcon(skill.mainEffect, null);
                    icon.UpdateNumber(0, 999f, 0f, false);
                }
            }
        }

        // The brooch list stays empty unless the game, its conf, the conf's brooch skills and the
        // current music data are all present; the combo score bonuses below then never apply.
        if (_game != null && _game.Conf != null && _game.Conf.BroochSkills != null && MusicInterface.Instance.mstMusicData != null)
        {
            // Brooch skills that share the same skill are reduced to one by the comparer; the kept
            // brooch's own entry, with its BroochId, is then taken from the conf's list.
            broochComboSkills = OtoSkillUtility.GetActiveBroochSkillList(userSkills, _game.Conf.BroochSkills, MusicInterface.Instance.mstMusicData.music_id)
                                    .Select(e => Cache.mst.Brooch[e.BroochId])
                                    .Distinct(new MstBroochData.SkillCompare())
                                    .Select(e => _game.Conf.BroochSkills.First(b => b.BroochId == e.BroochId))
                                    .ToList();
        }

        // 初回は0を入れて初期表示する
        AddSkillComboCount(0);
        // Adding zero here lets each perfect-count skill run its trigger check once before play
        // starts; the combo call above resets every combo count.
        AddSkillPerfectCount(0);
        AddSkillIcon(null);
    }

    /// <summary>
    /// 開始時スキルチェック
    /// </summary>
    public void CheckPassiveSkill()
    {
        // 開始時に発動するスキルをチェック
        foreach (MstSkillData skill in startSkills)
        {
            // Only start skills that pass CheckSkillMove are reserved; the rest never run in this
            // song.
            if (skill.CheckSkillMove())
            {
                _game.ReserveSkillEffect(skill, AddSkill);
            }
        }
    }

    /// <summary>
    /// 残り時間、属性変更イベントなどのスキル情報更新
    /// </summary>
    /// <param name="now">一曲の割合</param>
    /// <param name="nowAttribute">現在属性</param>
    /// <param name="isFever">フィーバー中か</param>
    public void UpdateSkillInfomation(int now, OtoAttribute.ATTRIB nowAttribute, bool isFever)
    {
        // Time, attribute and fever skills are checked first, so effects reserved here join
        // performingEffects through AddSkill.
        for (int idx = 0; idx < updateSkills.Count; idx++)
        {
            MstSkillData skill = updateSkills[idx];
            if (skill.CheckSkillStart(nowAttribute, isFever))
            {
                _game.ReserveSkillEffect(skill, AddSkill);
            }
        }
        // Every duplication key is released at the start of each call, so the first eligible
        // effect in list order claims it again in the loop below.
        foreach (int key in effectDuplicationKey)
        {
            effectDuplicationCount[key] = false;
        }

        for (int idx = 0; idx < performingEffects.Count; idx++)
        {
            EffectData effect = performingEffects[idx];

            // 重複しないスキルのチェック
            if (effect.isCantDuplication)
            {
                // A true result means another effect already holds this key in this call, so this
                // effect is held out of force and skips end checks, execution and marker fades.
                if (CheckDuplication(effect))
                {
                    effect.nowEffecting = false;
                    if (effect.isMainEffect)
                    {
                        UpdateSkillIcon(effect, now);
                    }
                    continue;
                }
            }

            // The active state is captured before CheckSkillEnd so a change from active to ended
            // can be detected just below.
            bool isActive = effect.isActive;
            effect.nowEffecting = effect.isActive;

            // 終了判定チェック
            if (now > 0)
            {
                // When now is 0 or less no end check runs, so no effect can end on that call.
                effect.CheckSkillEnd(nowAttribute, isFever);
            }

            if (effect.isCantDuplication)
            {
                // When an effect ends in this call, its duplication key is released, so a later
                // effect with the same key in this loop can claim it. Example: A and B share key
                // 5; A ends here, key 5 goes false, and B then claims it.
                if (!effect.isActive && isActive)
                {
                    if (effectDuplicationCount.ContainsKey(effect.checkDuplicateValue))
                    {
                        // 効果チェックして、終了してたら重複値持ってるキー減らす
                        effectDuplicationCount[effect.checkDuplicateValue] = false;
                    }
                }
            }

            // 判定演出の時間を変化させるスキルの場合は毎フレーム更新する必要がある。
            if (effect.isGameParamEffect)
            {
                // Game-parameter effects execute once they are in force and have not yet executed,
                // which sends them to the game through EmitSkillEffect.
                if (effect.nowEffecting && effect.isExeced == false)
                {
                    ExecSkillEffect(effect);
                }
            }

            var eType = effect.effectType;
            if (eType == MstSkillData.EFFECT_TYPE.ALL_LINE_PERFECT
                || eType == MstSkillData.EFFECT_TYPE.ONE_LINE_PERFECT)
            {
                // For perfect-line effects the game is asked on every update whether target
                // markers should fade.
                _game.CheckTargetMarkerFade(now, effect);
            }

            // メインスキル効果であればチャージ表示
            if (effect.isMainEffect)
            {
                UpdateSkillIcon(effect, now);
            }
        }

        // Ended effects are removed only after the update loop has finished, so the loop above
        // sees every effect that was running at the start.
        for (int idx = 0; idx < performingEffects.Count; idx++)
        {
            if (!performingEffects[idx].isActive)
            {
                FinishSkill(performingEffects[idx]);
            }
        }
    }

    /// <summary>
    /// アイコンの更新
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="now"></param>
    private void UpdateSkillIcon(EffectData effect, int now)
    {
        if (performingSkillIcon.ContainsKey(effect.mySkillData))
        {
            var icon = performingSkillIcon[effect.mySkillData];
            // A skill with no icon is stored with a null value by AddSkillIcon, so only the key
            // check and this null check guard the lookup.
            if (icon == null)
            {
                return;
            }

            bool effecting = effect.nowEffecting;

            // アイコンが同一フレームで更新されていたら、次のeffectのチェック時に止めないようにする
            if (icon.preTime == now)
            {
                // If another effect already updated this icon at the same time value, the icon
                // stays running unless this effect is out of force and the icon is not reserved.
                // The fourth argument gets the negation of this result.
                effecting = effect.nowEffecting || !icon.isReserve;
            }
            if (effect.isActive)
            {
                icon.UpdateNumber(now, effect.restExecValue, effect.execFinishValue, !effecting);
            }
            else
            {
                // An ended effect shows zero remaining, but the icon still receives the finish
                // value.
                icon.UpdateNumber(now, 0, effect.execFinishValue, !effecting);
            }
        }
    }

    /// <summary>
    /// 重複を確認して重複していたらTrue重複していなければ記憶してFalse
    /// </summary>
    /// <param name="effect"></param>
    /// <returns></returns>
    private bool CheckDuplication(EffectData effect)
    {
        // 効果チェックして、同じ効果がすでに実行されていたら無視する
        if (effectDuplicationCount.ContainsKey(effect.checkDuplicateValue))
        {
            // The stored flag says whether an earlier effect already holds this key in the current
            // update.
            bool result = effectDuplicationCount[effect.checkDuplicateValue];
            // An effect claims the key only if it is active and was in force after the last
            // update; otherwise it is let through without claiming.
            if (!result && effect.isActive && effect.nowEffecting)
            {
                effectDuplicationCount[effect.checkDuplicateValue] = true;
            }
            return result;
        }
        else
        {
            // The first time a key is seen, it is recorded in the key list so later updates can
            // reset it, and the current effect takes it at once.
            effectDuplicationKey.Add(effect.checkDuplicateValue);
            effectDuplicationCount.Add(effect.checkDuplicateValue, true);
            return false;
        }
    }


    /// <summary>
    /// スキルのスタート処理
    /// </summary>
    /// <param name="skill"></param>
    private void AddSkill(MstSkillData skill)
    {
        // ブローチコンボカウントは独自セットのため無視
        if (skill.activateType == MstSkillData.ACTIVATE_TYPE.BROOCH_COMBO_COUNT)
        {
            // Brooch combo skills are applied through broochComboSkills and the screen call in
            // AddSkillComboCount, never as running effects.
            return;
        }

        skill.StartSkill();

        EffectData parentEffect = null;
        EffectData subEffect = null;
        for (int i = 0; i < skill.effectList.Count; i++)
        {
            parentEffect = skill.effectList[i];

            // 実行中のスキルと同一のスキルならスキルクラスをコピー(Icon表示で念のため)
            bool isDuplicatePerforming = performingEffects.Contains(parentEffect);
            // The same effect object is already running when this skill fires again before it has
            // ended. A copy is started instead, so the two runs keep separate state.
            if (isDuplicatePerforming)
            {
                var copyEffect = new EffectData();
                // The first copy made in this call becomes subEffect and is passed to the copies
                // of the skill's later effects; the first copy itself gets null.
                copyEffect.CopyFromEffectData(parentEffect, subEffect);
                copyEffect.StartEffect();
                performingEffects.Add(copyEffect);
                if (subEffect == null)
                {
                    subEffect = copyEffect;
                }
            }
            else
            {
                parentEffect.StartEffect();
                performingEffects.Add(parentEffect);
            }
        }

        // The icon is started again even when this skill already has one, so a repeat trigger
        // restarts its display.
        AddSkillIcon(skill);
    }

    /// <summary>
    /// スキルアイコンのセット
    /// </summary>
    /// <param name="skillData"></param>
    private void AddSkillIcon(MstSkillData skillData)
    {
        if (skillData == null) return;

        if (!performingSkillIcon.ContainsKey(skillData))
        {
            var icon = OtoStage.Instance.GetSkillIcon(skillData, skillData.isScreenIcon);
            if (icon == null)
            {
                // The null icon is still stored so the skill is not looked up on the stage again,
                // and UpdateSkillIcon returns early for it.
                performingSkillIcon.Add(skillData, icon);
                return;
            }
            icon.StartSkillIcon(skillData.mainEffect, null);
            performingSkillIcon.Add(skillData, icon);
        }
        else
        {
            var icon = performingSkillIcon[skillData];
            if (icon != null)
            {
                icon.StartSkillIcon(skillData.mainEffect, null);
            }
        }
    }

    /// <summary>
    /// スキルを実行する
    /// </summary>
    /// <param name="effect"></param>
    private void ExecSkillEffect(EffectData effect)
    {
        effect.ExecSkill();
        _game.EmitSkillEffect(effect);
    }

    /// <summary>
    /// 即時実行フラグつきスキル実行メソッド
    /// </summary>
    /// <param name="effect">スキル</param>
    /// <param name="isExec">即時実行かどうか</param>
    private void ExecSkillEffect(EffectData effect, bool isExec)
    {
        if (isExec)
        {
            effect.ExecSkill();
        }
        else
        {
            // Instead of executing now, the effect is flagged with reserveExec; only the
            // exec-count pass in CheckTapSkill uses this path.
            effect.reserveExec = true;
        }
        _game.EmitSkillEffect(effect);
    }

    /// <summary>
    /// スキル終了処理
    /// </summary>
    /// <param name="effect"></param>
    private void FinishSkill(EffectData effect)
    {
        // Only game-parameter effects send an end notice, which lets the game undo the value the
        // effect changed; other effects are just removed.
        if (effect.isGameParamEffect)
        {
            // 判定ボーナスなど、時間によるスキルは終了するとき
            // 数値を戻したいので終了処理通知を送る
            _game.EndSkillEffect(effect);
        }
        performingEffects.Remove(effect);
    }

    /// <summary>
    /// TapQuality変更スキルチェック
    /// </summary>
    /// <param name="quality">元の判定品質</param>
    /// <param name="conboCnt">現在のコンボ数</param>
    /// <returns></returns>
    public OtoJudge.QUALITY CheckTapSkill(OtoJudge.QUALITY quality, int conboCnt, int time)
    {
        // Qualities that are not a real judgement are returned before any effect is checked.
        if (quality == OtoJudge.QUALITY.BEFORE || quality == OtoJudge.QUALITY.FLICK_PRESS || 
            quality == OtoJudge.QUALITY.OUT_OF_RANGE) return quality;
        OtoJudge.QUALITY afterQuality = OtoJudge.QUALITY.IGNORED;
        EffectData effect;

        // Effects that do not end by exec count are tried first, so count-limited effects are used
        // only when no other effect changes the quality. The first effect that changes it wins.
        for (int idx = 0; idx < performingEffects.Count; idx++)
        {
            if (performingEffects[idx].finishType == MstSkillData.FINISH_TYPE.EXEC_COUNT) continue;
            effect = performingEffects[idx];
            afterQuality = CheckTapSkillOne(effect, quality, conboCnt);

            if (quality != afterQuality) {
                ExecSkillEffect(effect);
                return afterQuality;
            }
        }

        for (int idx = 0; idx < performingEffects.Count; idx++)
        {
            if (performingEffects[idx].finishType != MstSkillData.FINISH_TYPE.EXEC_COUNT) continue;
            effect = performingEffects[idx];
            afterQuality = CheckTapSkillOne(effect, quality, conboCnt);

            if (quality != afterQuality)
            {
                // Count-limited effects are not executed at once; they are flagged for later
                // execution and then reported through EmitSkillEffect.
                ExecSkillEffect(effect, false);
                return afterQuality;
            }
        }
        return quality;
    }

    /// <summary>
    /// Tap変更スキルチェック1回分
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="quality"></param>
    /// <param name="conboCnt"></param>
    /// <returns></returns>
    private OtoJudge.QUALITY CheckTapSkillOne(EffectData effect, OtoJudge.QUALITY quality, int conboCnt)
    {
        if (!effect.isActive) return quality;        // 効果発動中でなく
        // An effect that is active but held out by duplication or by the update order is skipped
        // here.
        if (!effect.nowEffecting) return quality;    // まだ効果対象でなければスキップ
        // 判定を変化させる効果か、ノーツを繰出す効果ならチェック
        if (effect.isQualityEffect || (effect.isContinueComboEffect && conboCnt > 0))
        {

            // 判定を変化させる効果
            return effect.GetQuality(quality);
        }
        return quality;
    }

    /// <summary>
    /// スコアアップスキルチェック
    /// </summary>
    /// <param name="baseScore">マス目の基本染色ポイント</param>
    /// <param name="addBroochScoreForDisplay">スキルリザルト表示用</param>
    /// <returns>スキル効果を加味した染色ポイント</returns> 
    public int CheckScoreUpSkill(int baseScore, out int addBroochScoreForDisplay)
    {
        // The result holds only what the running score-up effects return from GetScore plus the
        // brooch bonus, and is 0 when no effect qualifies.
        int afterScore = 0;
        addBroochScoreForDisplay = 0;
        for (int idx = 0; idx < performingEffects.Count; idx++)
        {
            EffectData effect = performingEffects[idx];
            // 染色ポイントアップ以外、非発動中、非効果発動中の場合はスルー
            if (effect.isScoreUpEffect && effect.isActive && effect.nowEffecting)
            {
                // スコア + スキルでのアップ分
                afterScore += effect.GetScore(baseScore);

                // ブローチの最大アップ値適応 A(スコア効果 * コンボ) B(ブローチスキル数) C(所持されてる全効果Param)の最小値
                var skillData = effect.mySkillData;
                // For each solid score-up combo effect, the brooch bonus is the smaller of the
                // summed effect params and the first brooch skill's finish param. Example: params
                // 30, 20 and 40 add up to 90; with a finish param of 60, 60 is added.
                if (broochComboSkills.Count > 0 &&
                    skillData.activateType == MstSkillData.ACTIVATE_TYPE.COMBO_COUNT &&
                    skillData.effectKind == MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_SOLID)
                {
                    var maxParam = broochComboSkills.First().Skill.finishParam;
                    var allParam = broochComboSkills.Sum(e => e.Skill.effectParam);
                    var boochScore = Mathf.Min(allParam, maxParam);

                    afterScore += boochScore;

                    addBroochScoreForDisplay += boochScore;    // ブローチスキルの獲得数はくわえて表示
                }

                // スキル発動
                ExecSkillEffect(effect);
            }
        }

        return afterScore;
    }

    /// <summary>
    /// コンボによるスキルチェック
    /// </summary>
    /// <param name="addnum">加算コンボ数</param>
    public void AddSkillComboCount(int addnum)
    {
        for (int idx = 0; idx < comboSkills.Count; idx++)
        {
            MstSkillData skill = comboSkills[idx];
            // A count of zero or less resets each combo skill's count instead of adding to it;
            // Initialize calls this with zero.
            if (addnum > 0)
            {
                skill.AddComboCount(addnum);
                if (skill.CheckTapCountMove())
                {
                    _game.ReserveSkillEffect(skill, AddSkill);
                    if (broochComboSkills.Count > 0 && skill.effectKind == MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_SOLID)
                    {
                        // カテゴリーコンボじゃなくて単体コンボスキルなダミー引数を作って渡す！！！
                        var broochSkill = broochComboSkills.First();
                        // The first brooch skill takes the deck slot of the combo skill that
                        // fired, so the screen shows it for that slot, together with the number of
                        // brooch skills.
                        broochSkill.Skill.deckIndex = skill.deckIndex;
                        var screen = _game.Stage.UI.Screen;
                        if (screen != null)
                        {
                            screen.ExecSkillEffect(broochSkill.Skill, broochSkill.BroochId, null, broochComboSkills.Count);
                        }
                    }
                }
            }
            else
            {
                skill.ResetComboCount();
            }
                       
        }
    }

    /// <summary>
    /// パーフェクトによるスキルチェック
    /// </summary>
    /// <param name="addnum">加算パーフェクト数</param>
    public void AddSkillPerfectCount(int addnum)
    {
        for (int idx = 0; idx < perfectSkills.Count; idx++)
        {
            MstSkillData skill = perfectSkills[idx];
            // Perfect counts are only added here, never reset; a zero count still runs the trigger
            // check.
            skill.AddComboCount(addnum);
            if (skill.CheckTapCountMove())
            {
                _game.ReserveSkillEffect(skill, AddSkill);
            }
        }
    }

    /// <summary>
    /// 結果スキルによる加点をお知らせ
    /// </summary>
    /// <param name="baseScore">曲終了時の獲得染色ポイント</param>
    /// <param name="isFullCombo">曲終了時にフルコンボ達成しているか</param>
    /// <returns></returns>
    public Dictionary<MstSkillData, int> FactorResultSkill(int baseScore, bool isFullCombo, bool isPerfectCombo)
    {
        // The dictionary has a key only for result skills that have at least one score-up effect
        // and whose full-combo or perfect-combo condition was met; it is empty if none qualify.
        Dictionary<MstSkillData, int> afterScore = new Dictionary<MstSkillData, int>();
        for (int idx = 0; idx < resultSkills.Count; idx++)
        {
            MstSkillData skill = resultSkills[idx];

            // メインのスキル効果が染色ポイント増加でない場合は次へ
            if (!skill.mainEffect.isScoreUpEffect) continue;

            // フルコンボスキルかつ、フルコンボ達成していなければ次を検閲
            if (skill.activateType == MstSkillData.ACTIVATE_TYPE.FULL_COMBO && !isFullCombo) continue;
            if (skill.activateType == MstSkillData.ACTIVATE_TYPE.PERFECT_COMBO && !isPerfectCombo) continue;
            for (int effectIdx = 0; effectIdx < skill.effectList.Count; effectIdx++)
            {
                // 染色値変更でなければ次へ
                EffectData effect = skill.effectList[effectIdx];
                if (!effect.isScoreUpEffect) continue;

                // スキル発動
                _game.ReserveSkillEffect(skill, null);
                ExecSkillEffect(effect);

                // スコア + スキルでのアップ分
                var score = effect.GetScore(baseScore);
                if (!afterScore.ContainsKey(skill))
                {
                    afterScore.Add(skill, score);
                }
                else
                {
                    // A skill with several score-up effects gets the sum of their GetScore results
                    // under one key.
                    afterScore[skill] += score;
                }
            }
        }

        return afterScore;
    }

}
