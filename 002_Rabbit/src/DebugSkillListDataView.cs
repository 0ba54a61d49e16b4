/*
 * Fills one skill row's labels from a DebugSkillListPanelData at its current drowLv. The labels
 * are the id, name, comment, level, a generated activation-and-effect sentence, the finish
 * condition, the precomputed expected value and the linked characters. ReturnActComment joins a
 * trigger phrase chosen by activateType to an effect phrase chosen by effectKind, and
 * ReturnFinComment picks a phrase by finishKind. A null skill at the shown level switches to
 * InitDefaultText instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugSkillListDataView : BaseDataView
{
    /// <summary>
    /// debug inspector settings
    /// </summary>
    public UILabel lblSkillId;
    public UILabel lblSkillName;
    public UILabel lblSkillComment;
    public UILabel lblSkillLv;
    public UILabel lblSkillActive;
    public UILabel lblSkillFinish;
    public UILabel lblExpectedValue;
    public UILabel lblMatchCharaData;
    public int skillExpected;

    /// <summary>
    /// Fallback texts and level used by InitDefaultText when the shown level holds no skill.
    /// </summary>
    public string noneSkillName = "スキル名";
    public string noneLiveComment = "スキルがありません";
    public string noneComment = "スキルがありません";
    public int skillLv = 1;

    /// <summary>
    /// Copied from lblMatchCharaData's localSize each time a row is filled.
    /// </summary>
    public Vector2 lblCharaSize = new Vector2();

    /// <summary>
    /// ローカル変数
    /// </summary>
    private readonly string skillLvFormat = "Lv.{0}";
    /// <summary>
    /// Short labels for judge-up effect params; a param with no entry is shown as its raw number.
    /// </summary>
    Dictionary<int, string> effectJudgeStreng = new Dictionary<int, string>
    {
        {1,"G->P"},
     { 2,"B->P" },
     { 3,"M->P" },
     { 10,"M,B->G" },
     { 11,"M,B->P" },
     { 12,"B->G" },
     { 13,"B->P" },
     { 14,"M->G" },
     { 15,"M->P" },
    };

    /// <summary>
    /// 各DrowLv毎に行うView生成します。
    /// </summary>
    /// <param name="skillpanelData"></param>
    public void InitSkillDataView(DebugSkillListPanelData skillpanelData)
    {
        // The level entry is read first. A level key that is absent throws from the dictionary
        // indexer, while a key that is present with a null value takes the default-text path.
        int drowLv = skillpanelData.drowLv;
        MstSkillData skill = skillpanelData.skills[drowLv];

        //スキルが無かった場合の処理
        if (skill == null)
        {
            InitDefaultText();
            return;
        }

        UtilComponent.SetLabel(lblSkillId, skillpanelData.id, false);
        UtilComponent.SetLabel(lblSkillName, skill.name);
        UtilComponent.SetLabel(lblSkillComment, skill.comment);
        UtilComponent.SetLabel(lblSkillLv, string.Format(skillLvFormat, skill.lv));
        UtilComponent.SetLabel(lblSkillActive, ReturnActComment(skill));
        UtilComponent.SetLabel(lblSkillFinish, ReturnFinComment(skill));
        // The expected value comes from the table built in the panel data's constructor, at the
        // same level as the texts.
        UtilComponent.SetLabel(lblExpectedValue, skillpanelData.expecteds[drowLv], false);
        UtilComponent.SetLabel(lblMatchCharaData, skillpanelData.GetMatchCharaDataString());
        lblCharaSize = lblMatchCharaData.localSize;
    }
    /// <summary>
    /// Overwrites only the name, comment and level labels; the other labels keep whatever an
    /// earlier binding set.
    /// </summary>
    public void InitDefaultText()
    {
            UtilComponent.SetLabel(lblSkillName, noneSkillName);
            UtilComponent.SetLabel(lblSkillComment, noneComment);
            UtilComponent.SetLabel(lblSkillLv, string.Format(skillLvFormat, skillLv));
    }
       /// <summary>
       /// ACTIVE_TYPEの文面出力
       /// </summary>
       /// <returns></returns>
    public string ReturnActComment(MstSkillData skill)
    {
        MstSkillData.ACTIVATE_TYPE activeType = skill.activateType;

        // activeRatio is divided by 100 with integer division for the percentage text, so 5000
        // shows as 50 and 150 as 1.
        int probability = skill.activeRatio / 100;
        string actString = string.Empty;
        string effectString = string.Empty;
    

        // An activation type with no case leaves actString empty.
        switch (activeType)
        {
            case MstSkillData.ACTIVATE_TYPE.NONE:
                actString = "条件無し。";
                break;
            case MstSkillData.ACTIVATE_TYPE.GAME_START:
                actString = string.Format("ゲーム開始時に{0}%の確率で", probability);
                break;
            case MstSkillData.ACTIVATE_TYPE.PERFECT_COUNT:
                actString = string.Format("Perfect判定を{0}回毎に{1}%の確率で", skill.activateValue, probability);
                break;
            case MstSkillData.ACTIVATE_TYPE.COMBO_COUNT:
                actString = string.Format("コンボ回数を{0}回毎に{1}%の確率で", skill.activateValue, probability);
                break;
            case MstSkillData.ACTIVATE_TYPE.PASS_TIME:
                actString = string.Format("{0}秒毎に{1}%の確率で", skill.activateValue, probability);
                break;
            case MstSkillData.ACTIVATE_TYPE.ATTRIBUTE_EVENT:
                // The attribute named in this phrase comes from the main effect's targetAttribute.
                actString = string.Format("{0}属性中、{1}%の確率で",OtoAttribute.GetAttributeValue(skill.mainEffect.targetAttribute), probability);
                break;
            case MstSkillData.ACTIVATE_TYPE.FEVER_EVENT:
                actString = string.Format("フィーバー中に{0}%の確率で", probability);
                break;
            case MstSkillData.ACTIVATE_TYPE.FULL_COMBO:
                actString = string.Format("フルコンボ時{0}%の確率で", probability);
                break;
            case MstSkillData.ACTIVATE_TYPE.PERFECT_COMBO:
                actString = string.Format("パーフェクトコンボ時{0}%の確率で", probability);
                break;
        }

        // The effect phrase follows the trigger phrase with no separator, and an effect kind with
        // no case adds nothing. The status-up kinds print mainEffect.effectValue, while the other
        // kinds read effectParam.
        switch (skill.effectKind)
        {
            case MstSkillData.EFFECT_KIND.EFFECT_ALL_STATUS_UP:
                effectString = string.Format("全属性のステータスを{0}%アップ", skill.mainEffect.effectValue);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_BLUE_GREEN_STATUS_UP:
                effectString = string.Format("青、緑属性のステータスを{0}%アップ", skill.mainEffect.effectValue);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_RED_BLUE_STATUS_UP:
                effectString = string.Format("赤、青性のステータスを{0}%アップ", skill.mainEffect.effectValue);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_RED_GREEN_STATUS_UP:
                effectString = string.Format("赤、緑属性のステータスを{0}%アップ", skill.mainEffect.effectValue);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_RED_STATUS_UP:
                effectString = string.Format("赤属性のステータスを{0}%アップ", skill.mainEffect.effectValue);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_BLUE_STATUS_UP:
                effectString = string.Format("青属性のステータスを{0}%アップ", skill.mainEffect.effectValue);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_GREEN_STATUS_UP:
                effectString = string.Format("緑属性のステータスを{0}%アップ", skill.mainEffect.effectValue);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_RATIO:
                // Ratio-style params are divided by 100.0f, so 1500 prints as 15 and 1250 as 12.5.
                effectString = string.Format("スコア{0}%アップ", (skill.effectParam / 100.0f));
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_SCORE_UP_SOLID:
                effectString = string.Format("スコア{0}アップ", skill.effectParam);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_COMBO_CONTINUE:
                effectString = string.Format("コンボ継続", skill.effectParam);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_UP:
                // A known param prints its label from effectJudgeStreng; any other param prints
                // the number itself, so 99 prints as 99.
                if (effectJudgeStreng.ContainsKey(skill.effectParam))
                {
                    effectString = string.Format("判定強化:{0}", effectJudgeStreng[skill.effectParam]);
                }
                else
                {
                    effectString = string.Format("判定強化:{0}", skill.effectParam);
                }
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE:
                effectString = string.Format("判定領域を広くする", skill.effectParam);
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_WIDE_AND_SCORE_DOWN:
                effectString = string.Format("判定領域を広く＋スコア{0}%ダウン", (skill.effectParam / 100.0f));
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_JUDGE_NARROW_AND_SCORE_UP:
                effectString = string.Format("判定領域を狭く＋スコア{0}%アップ", (skill.effectParam / 100.0f));
                break;
            case MstSkillData.EFFECT_KIND.EFFECT_VOLTAGE_UP:
                effectString = string.Format("ボルテージ増加量{0}%アップ", (skill.effectParam / 100.0f));
                break;
        }

        return actString + effectString;
    }

    public string ReturnFinComment(MstSkillData skill)
    {
        string finString = string.Empty;

        // finishParam prints as an execution count or as seconds, depending on finishKind. The two
        // event kinds print a fixed text, and an unmatched kind returns an empty string.
        switch (skill.finishKind)
        {
            case MstSkillData.FINISH_TYPE.NONE:
                finString = "永続";
                break;
            case MstSkillData.FINISH_TYPE.EXEC_COUNT:
                finString = string.Format("{0}回発動で終了", skill.finishParam);
                break;
            case MstSkillData.FINISH_TYPE.SECONDS:
                finString = string.Format("{0}秒経過", skill.finishParam);
                break;
            case MstSkillData.FINISH_TYPE.ATTRIBUTE_EVENT:
                finString = "未設定";
                break;
            case MstSkillData.FINISH_TYPE.FEVER_EVENT:
                finString = "未設定";
                break;
        }



        return finString;
    }
}
