/*
 * Fills a character detail panel with exp to the next level and its gauge, a row of over-limit
 * icons, skill titles and comment placement, and an event-skill section. Both Init overloads run
 * the base setup and then SetDetailInfo. SetMaxStatus instead shows the character at full exp,
 * with every icon up to the style maximum lit. A character with user data uses its stored exp and
 * arousal counts. Without user data, the master data is shown at zero exp with all icons unlit.
 */
using UnityEngine;

public class BaseCharaDetailDataView : CharaDataViewBase
{
    /// <summary>
    /// オーバーリミット可能な数
    /// </summary>
    public const int MAX_OVER_LIMIT_COUNT = 9;
    /// <summary>
    /// Slot count for UR-or-above characters, one more than the normal nine.
    /// </summary>
    public const int MAX_UR_OVER_LIMIT_COUNT = 10;
    /// <summary>
    /// Cell width set on the icon grid only for UR-or-above characters; CreateArousalIcon never
    /// sets the normal width.
    /// </summary>
    public const int UR_AROUSAL_ICON_CELL_WEIGHT = 44;

    [Header("Detail")]
    [SerializeField]
    private UIGrid overLimitIconParent;
    
    // story<イベント効果の説明表記文言
    [SerializeField]
    private GameObject objEventSkillRoot;
    [SerializeField]
    private UILabel lblEventSkill;
    [SerializeField]
    private BlinkTextList blinkTextEventSkillEffect;

    [SerializeField]
    private TweenPosition twSkillCenter;
    [SerializeField]
    private TweenPosition twSkillAppeal;

    // center<skill<appeal の切り替え時にタイトルも切り替える
    [SerializeField]
    private UILabel lblCenterSkillTitle;
    [SerializeField]
    private UILabel lblNormalSkillTitle;

    [Header("Exp")]
    [SerializeField]
    protected CharaExpGauge charaExpGauge;
    
    
    [SerializeField]
    private UILabel lblNextExp;

    // NEXT 00000
    [SerializeField]
    private string formatNextExp = "NEXT {0:#,0}";

    public override void Init(UserCharaData userCharaData)
    {
        base.Init(userCharaData);
        SetDetailInfo();
    }

    public override void Init(ViewCharaData _charaData)
    {
        base.Init(_charaData);
        SetDetailInfo();
    }

    public void InitializeObject(bool isHide)
    {
        SetObject(isHide);
    }

    protected virtual void SetObject(bool isHide) 
    { 
        // The exp label, gauge value label and gauge sprite are toggled only when user data
        // exists; isOwnUserChara decides whether they show.
        bool isOwnChara = userCharaData != null;
        if (isOwnChara)
        {
            var isOwnUserChara = userCharaData.isOwnUserChara;
            UtilComponent.SetActive(lblNextExp, isOwnUserChara);
            UtilComponent.SetActive(charaExpGauge.expGauge.needNextValueLabel, isOwnUserChara);
            UtilComponent.SetActive(charaExpGauge.expGauge.expSprite, isOwnUserChara);
        }
    }

    protected virtual void SetDetailInfo()
    {
        if(userCharaData!=null)
        {
            // Remaining exp is the master maximum minus the current exp; maxExp 5000 and exp 3200
            // give "NEXT 1,800".
            var needExp = userCharaData.mstChara.maxExp - userCharaData.exp;
            UtilComponent.SetLabel(lblNextExp, string.Format(formatNextExp, needExp));
            charaExpGauge.InitExpRate(viewCharaData.MCharaData, userCharaData.exp);
        }
        else
        {
            // Without user data, the full master maximum is shown as the exp needed, and the gauge
            // starts at zero.
            UtilComponent.SetLabel(lblNextExp, string.Format(formatNextExp, viewCharaData.MCharaData.maxExp));
            charaExpGauge.InitExpRate(viewCharaData.MCharaData, 0);
        }
        CreateArousalIcon();
        UtilComponent.SetLabel(lblCenterSkillTitle, MST_MESSAGE.CHARA.CENTER_SKILL_TITLE);
        UtilComponent.SetLabel(lblNormalSkillTitle, MST_MESSAGE.CHARA.NORMAL_SKILL_TITLE);
        MoveSkillComment(true, lblCenterSkillName, lblCenterSkillComment, twSkillCenter);
        MoveSkillComment(false, lblAppealSkillName, lblAppealSkillComment, twSkillAppeal);

        UtilComponent.SetLabel(lblEventSkill, MST_MESSAGE.EVENT.EVENT_SKILL);
        // The event-skill section is shown only if the master says this character has an event
        // skill. Its comments are collected from every non-null list returned for the character.
        UtilComponent.SetActive(objEventSkillRoot, Cache.mst.IsHaveEventSkill(viewCharaData.MCharaData.charaId));
        if (blinkTextEventSkillEffect != null)
        {
            var comments = new System.Collections.Generic.List<string>();
            foreach (var pair in Cache.mst.GetEventSkillCharaDatas(viewCharaData.MCharaData.charaId))
            {
                if (pair.Value != null)
                {
                    for (int i = 0; i < pair.Value.Count; i++)
                    {
                        comments.Add(pair.Value[i].comment);
                    }
                }
            }
            blinkTextEventSkillEffect.InitBlinkText(comments);
        }
    }

    protected void SetMaxStatus(ViewCharaData _charaData)
    {
        // Calls the base Init directly, so the overridden Init and its SetDetailInfo are skipped
        // and lblNextExp keeps its previous text.
        base.Init(_charaData);
        if (charaExpGauge != null)
        {
            // The gauge is filled with exp equal to the master maximum, which draws it as full.
            charaExpGauge.InitExpRate(_charaData.MCharaData, _charaData.MCharaData.maxExp);
        }
        CreateArousalIcon(true);
        UtilComponent.SetLabel(lblCenterSkillTitle, MST_MESSAGE.CHARA.CENTER_SKILL_TITLE);
        UtilComponent.SetLabel(lblNormalSkillTitle, MST_MESSAGE.CHARA.NORMAL_SKILL_TITLE);
        MoveSkillComment(true, lblCenterSkillName, lblCenterSkillComment, twSkillCenter);
        MoveSkillComment(false, lblAppealSkillName, lblAppealSkillComment, twSkillAppeal);

        UtilComponent.SetLabel(lblEventSkill, MST_MESSAGE.EVENT.EVENT_SKILL);
        UtilComponent.SetActive(objEventSkillRoot, Cache.mst.IsHaveEventSkill(_charaData.MCharaData.charaId));
        if (blinkTextEventSkillEffect != null)
        {
            var comments = new System.Collections.Generic.List<string>();
            foreach (var pair in Cache.mst.GetEventSkillCharaDatas(_charaData.MCharaData.charaId))
            {
                if (pair.Value != null)
                {
                    for (int i = 0; i < pair.Value.Count; i++)
                    {
                        comments.Add(pair.Value[i].comment);
                    }
                }
            }
            blinkTextEventSkillEffect.InitBlinkText(comments);
        }
    }

    /// <summary>
    /// スキル説明文のTween割り当て
    /// </summary>
    private void MoveSkillComment(bool isCenter, UILabel skillName, UILabel skillComment, TweenPosition twPos = null)
    {
        // スキル名、コメント有効かチェック
        if (skillName == null && skillComment == null)
        {
            // Returns early only when both labels are missing; the skill branch below uses both.
            return;
        }

        // 不足確認
        if (twPos == null)
        {
            return;
        }

        // センター、アピールスキルがあるか
        var isHaveSkill = false;
        if (isCenter)
        {
            isHaveSkill = viewCharaData.MCharaData.isCenterSkill;
        }
        else
        {
            isHaveSkill = viewCharaData.MCharaData.isAppealSkill;
        }

        // スキルある場合、ある分だけ表示調整
        if (isHaveSkill)
        {
            var skillLabelPos = skillName.transform.localPosition;
            var skillCommnetPos = skillComment.transform.localPosition;
            // A comment wider than 360 keeps its current x and enables the scroll tween. A
            // narrower one stops the tween and returns both labels to x = 0. Either way, the name
            // sits at y 12 and the comment at y -12.
            if (360 < skillComment.width)
            {
                // 文字列がラベル幅超えているので、アニメーションさせる
                twPos.enabled = true;
            }
            else
            {
                // ラベル内に文字列が入るのでアニメーションさせない
                twPos.enabled = false;
                skillLabelPos = Vector3.zero;
                skillCommnetPos = Vector3.zero;
            }
            skillName.transform.localPosition = new Vector3(skillLabelPos.x, 12f, 0f);
            skillComment.transform.localPosition = new Vector3(skillCommnetPos.x, -12f, 0f);
        }
        // スキルない場合、ないので非表示
        else
        {
            // Without the skill, the name is blanked and the comment is centered at the origin
            // with its tween stopped.
            twPos.enabled = false;
            UtilComponent.SetLabel(skillName, string.Empty);
            skillComment.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// オーバーリミットアイコンの生成
    /// </summary>
    protected void CreateArousalIcon(bool isMax = false)
    {
        // Clears the grid's existing children before building the row.
        UtilComponent.DestroyChildren(overLimitIconParent.transform);
        var style = Cache.mst.charaStyle[viewCharaData.MCharaData.charaStyleId];
        int overLimitCountMax = MAX_OVER_LIMIT_COUNT;
        int maxArousalCount = style.maxArousalCount;
        if (viewCharaData.MCharaData.isRarityOverUR)
        {
            overLimitCountMax = MAX_UR_OVER_LIMIT_COUNT;
            overLimitIconParent.cellWidth = UR_AROUSAL_ICON_CELL_WEIGHT;

            maxArousalCount = style.maxUrArousalCount;
        }
        var parent = overLimitIconParent.transform;
        // Slots are numbered from 1 so each index compares directly with the counts. For example,
        // a UR character with maximum 6 and arousalUrCount 4 gets slots 1–4 lit, 5–6 unlit, and
        // 7–10 unlit with the beyond-maximum back color.
        for (int i = 1; i <= overLimitCountMax; ++i)
        {
            ArousalIconDataView dataView = PrefabBehaviour.Load<ArousalIconDataView>(PREFAB_PATH.PARTS.CHARA.AROUSAL_ICON_DATA_VIEW, parent);
            if (isMax)
            {
                // In max mode, every slot up to the style's maximum is lit, and the rest are unlit
                // and marked as beyond the maximum.
                if (i <= maxArousalCount)
                {
                    dataView.SetSprite(viewCharaData.MCharaData, true);
                }
                else
                {
                    dataView.SetSprite(viewCharaData.MCharaData, false, maxArousalCount < i);
                }
                dataView.ViewWillApper();
            }
            else if (userCharaData != null)
            {
                var arousalCount = userCharaData.arousalCount;
                // UR-or-above characters count their arousal with arousalUrCount, matching the UR
                // maximum chosen above.
                if (viewCharaData.MCharaData.isRarityOverUR)
                {
                    arousalCount = userCharaData.arousalUrCount;
                }
                dataView.SetSprite(viewCharaData.MCharaData, arousalCount >= i, maxArousalCount < i);
                dataView.ViewWillApper();
            }
            else
            {
                // スキルをゲーム中表示する処理なので、オーバーリミットアイコンだけ変更しておく
                // master化前では マスター後のmaxArousalCountは add_max_arousal_count だったので注意してください
                dataView.SetSprite(viewCharaData.MCharaData, false, maxArousalCount < i);
                dataView.ViewWillApper();
            }
        }

        // Lays out the freshly loaded icons, using the UR cell width when it was set above.
        overLimitIconParent.Reposition();
    }

    public void ResetSkillCommentPositions()
    {
        twSkillCenter.ResetToBeginning();
        twSkillAppeal.ResetToBeginning();
    }

}
