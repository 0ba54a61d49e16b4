/*
 * Shows a skill's name, comments and level, or placeholder messages when there is no skill, and
 * toggles the matching active and inactive objects. As an IMarquee it exposes its scrolling label
 * through Get, and ResetMarquee restarts that scroll.
 */
using UnityEngine;

public class SkillDataView : BaseDataView, IMarquee
{
    public UILabel lblSkillName;
    public UILabel lblSkillComment;
    public UILabel lblSkillDescription;
    public UILabel lblSkillLv;
    //マーキュー機能
    public LabelMarquee marquees;
    //ゲームオブジェクト
    public GameObject objSkillActive;
    public GameObject objSkillUnActive;

    /// <summary>
    /// Text placed into the level format when there is no skill.
    /// </summary>
    public string skillLv = "-";

    private readonly string skillLvFormat = "Lv.{0}";

    public void InitSkillDataView(MstSkillData skill)
    {
        // スキル情報の取得に失敗した場合
        if (skill == null)
        {
            // A null skill falls back to the placeholder texts and skips the marquee.
            this.InitDefaultText();
            return;
        }

        UtilComponent.SetLabel(this.lblSkillName, skill.name);
        UtilComponent.SetLabel(this.lblSkillDescription, skill.liveComment);
        UtilComponent.SetLabel(this.lblSkillComment, skill.comment);
        UtilComponent.SetLabel(this.lblSkillLv, string.Format(skillLvFormat, skill.lv));

        UtilComponent.SetActive(this.objSkillActive, true);
        UtilComponent.SetActive(this.objSkillUnActive, false);

        // The marquee is optional and starts only on the real-skill path.
        if (marquees != null)
        {
            marquees.StartMarquee();
        }
    }

    /// <summary>
    /// スキルの説明欄の初期化
    /// </summary>
    public void InitDefaultText()
    {
        UtilComponent.SetLabel(this.lblSkillName, MST_MESSAGE.CHARA.CHARA_SKILL);
        UtilComponent.SetLabel(this.lblSkillDescription, MST_MESSAGE.CHARA.CHARA_NO_SKILL);
        UtilComponent.SetLabel(this.lblSkillComment, MST_MESSAGE.CHARA.CHARA_NO_SKILL_DESCRIPTION);

        // With the default skillLv this formats to "Lv.-".
        UtilComponent.SetLabel(this.lblSkillLv, string.Format(skillLvFormat, skillLv));

        UtilComponent.SetActive(this.objSkillActive, false);
        UtilComponent.SetActive(this.objSkillUnActive, true);
    }
    /// <summary>
    /// Resets and then starts the marquee, so the scroll runs again from its start.
    /// </summary>
    public void ResetMarquee()
    {
        if (marquees != null)
        {
            marquees.ResetMarquee();
            marquees.StartMarquee();
        }
    }

    public LabelMarquee Get()
    {
        return marquees;
    }
}
