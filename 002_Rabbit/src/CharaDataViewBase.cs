/*
 * Fills a character card's labels and image either from a user-owned character record or from a
 * master definition wrapped in ViewCharaData. Each Init overload stores its data in the shared
 * properties and then calls the matching SetCharaData overload. SetCharaData calls
 * SetCommonCharaData for the name, maximum experience, arousal text and image, then fills level,
 * experience, the three attribute values and the skills. The user path shows the record's real
 * values, while the master path shows level 1, zero experience and the starting attributes.
 * LoadCharaImage reads viewCharaData, so that property must be set before either SetCharaData
 * overload runs.
 */
using UnityEngine;

/// <summary>
/// キャラデータViewのベースクラス
/// </summary>
public class CharaDataViewBase : BaseDataView
{
    /// <summary>
    /// UserCharaDataとMstCharaDataは用途に合わせて使い分けること
    /// </summary>

    public UserCharaData userCharaData { get; set; }

    /// <summary>
    /// Assigned only inside the Init overloads. Init(UserCharaData) with null leaves any earlier
    /// value in place.
    /// </summary>
    public ViewCharaData viewCharaData { get; private set; }

    public UILabel lblName;
    public UILabel lblLevel;
    public UILabel lblMaxLevel;
    public UILabel lblExp;
    public UILabel lblMaxExp;
    public UILabel lblArousal;
    public UILabel lblRed;
    public UILabel lblBlue;
    public UILabel lblGreen;
    public UILabel lblCenterSkillName;
    public UILabel lblCenterSkillComment;
    public UILabel lblCenterSkillLv;
    public UILabel lblCenterSkillExp;
    public UILabel lblAppealSkillName;
    public UILabel lblAppealSkillComment;

    public UILabel lblAppealSkillLv;

    public UILabel lblAppealSkillExp;

    public GameImageView charaImageView;

    /// <summary>
    /// Receives the level as {0} and, only when lblMaxLevel is not assigned, the maximum level as
    /// {1}. When lblMaxLevel is assigned, only {0} is supplied.
    /// </summary>
    public string formatLevel = "Lv.{0}/{1}";
    /// <summary>
    /// Right-aligns the maximum level in a field eight characters wide with at least two digits, so
    /// 5 becomes six spaces followed by "05".
    /// </summary>
    public string formatMaxLevel = "{0, 8:D2}";
    /// <summary>
    /// Groups thousands, so 12345 is shown as "12,345".
    /// </summary>
    public string formatExp = "{0:#,0}";
    public string formatAttribute = "{0:#,0}";
    public string formatAppealSkillLv = "Lv. {0}/{1}";
    /// <summary>
    /// Shown in place of the level whenever the character has no appeal skill.
    /// </summary>
    public string formatAppealSkillLvZero = "Lv.-";
    /// <summary>
    /// Receives the experience needed for the next appeal skill level.
    /// </summary>
    public string formatAppealSkillExp = "NEXT {0}";
    /// <summary>
    /// UserCharaDataを使ってUIを更新する
    /// </summary>
    /// <param name="uCharaData">UserCharaData</param>
    public virtual void Init(UserCharaData uCharaData)
    {
        // Stored even when null, because LoadCharaImage checks it to choose between the user
        // record's secret flag and the ViewCharaData one.
        this.userCharaData = uCharaData;

        // UserCharaDataがある場合は
        // ViewCharaDataを作り直す
        if (this.userCharaData != null)
        {
            // Rebuilt from the record's master data and secret flag, so the image and other
            // readers of viewCharaData match this record.
            viewCharaData = new ViewCharaData(uCharaData.mstChara, uCharaData.isSecret);
        }
        // 該当箇所のUIをチェンジするメソッド呼ぶ
        SetCharaData(uCharaData);
    }

    /// <summary>
    /// MstCharaDataを使ってUIを更新する
    /// </summary>
    /// <param name="_charaData">MstCharaData</param>
    public virtual void Init(ViewCharaData _charaData)
    {
        // userCharaData is not cleared here. A record set by an earlier Init(UserCharaData) still
        // wins when LoadCharaImage picks the secret flag.
        viewCharaData = _charaData;
        // 該当箇所のUIをチェンジするメソッド呼ぶ
        SetCharaData(_charaData.MCharaData);
    }

    /// <summary>
    /// 共通項目のMstCharaData値をセットする
    /// </summary>
    /// <param name="mCharaData">MstCharaData</param>
    protected virtual void SetCommonCharaData(MstCharaData mCharaData)
    {
        // With no master data, nothing is changed, including the image.
        if(mCharaData == null)
        {
            return;
        }

        // キャラ名
        UtilComponent.SetLabel(lblName, mCharaData.name);
        // 最大経験値
        UtilComponent.SetLabel(lblMaxExp, mCharaData.maxExp, false);

        // The arousal text depends only on whether the rarity is above UR.
        if (mCharaData.isRarityOverUR == true)
        {
            UtilComponent.SetLabel(lblArousal, MST_MESSAGE.CHARA.CHARA_OVER_UR_AROUSAL);
        }
        else {
            UtilComponent.SetLabel(lblArousal, MST_MESSAGE.CHARA.CHARA_UNDER_SSR_AROUSL);
        }

        // キャラ画像は共通項目
        LoadCharaImage();
    }

    /// <summary>
    /// UserCharaDataをセットする
    /// </summary>
    /// <param name="uCharaData">UserCharaData</param>
    protected virtual void SetCharaData(UserCharaData uCharaData)
    {
        // A null record leaves all labels as they were. Init has still stored the null in
        // userCharaData.
        if (uCharaData == null)
        {
            return;
        }

        // 共通項目のセット
        SetCommonCharaData(uCharaData.mstChara);

        // レベル
        bool isLeft = false;
        // An assigned lblMaxLevel selects the split layout, with the level and the maximum level
        // on separate labels. Otherwise both go into lblLevel.
        if (lblMaxLevel != null)
        {
            isLeft = true;
        }

        if (isLeft)
        {
            // Split layout: only the current level is formatted here.
            UtilComponent.SetLabel(lblLevel, string.Format(formatLevel, uCharaData.lv));
            UtilComponent.SetLabel(lblMaxLevel, string.Format(formatMaxLevel, uCharaData.mstChara.maxLv));
        }
        else {
            // Single-label layout: for example, level 12 of 60 gives "Lv.12/60" with the default
            // format.
            UtilComponent.SetLabel(lblLevel, string.Format(formatLevel, uCharaData.lv, uCharaData.mstChara.maxLv));
        }
        
        // 経験値
        UtilComponent.SetLabel(lblExp, string.Format(formatExp, uCharaData.exp));

        // レッドヴァリュー
        UtilComponent.SetLabel(lblRed,string.Format(formatAttribute, uCharaData.redValue));

        // グリーンヴァリュー
        UtilComponent.SetLabel(lblGreen, string.Format(formatAttribute, uCharaData.greenValue));

        // ブルーヴァリュー
        UtilComponent.SetLabel(lblBlue, string.Format(formatAttribute, uCharaData.blueValue));

        // センタースキルLVとEXPを表示するかどうかはフラグで判断する
        if(uCharaData.mstChara.isCenterSkill == true)
        {
            // センタースキルLv
            UtilComponent.SetLabel(lblCenterSkillLv, string.Format("{0}", uCharaData.centerSkillLv));
            
            // センタースキルEXP
            UtilComponent.SetLabel(lblCenterSkillExp, string.Format("{0}", uCharaData.centerSkillExp));
        }

        // センタースキル名
        UtilComponent.SetLabel(lblCenterSkillName, uCharaData.centerSkillName);

        // センタースキル説明
        UtilComponent.SetLabel(lblCenterSkillComment, uCharaData.centerSkillComment);

        // The appeal skill level and NEXT labels are filled only for characters whose master data
        // has an appeal skill.
        if (uCharaData.mstChara.isAppealSkill == true)
        {
            // アピールスキルLVはマスターの値を見に行って判定する
            int maxLv = Cache.mst.skill[uCharaData.appealSkill.skillId].Count;
            // アピールスキルLV
            UtilComponent.SetLabel(lblAppealSkillLv, string.Format(formatAppealSkillLv, uCharaData.appealSkillLv, maxLv));

            // Experience still needed to reach the next appeal skill level, worked out from this
            // record.
            int nextExp = CalculatingFormula.GetNextAppealSkillLevelExp(uCharaData);

            // アピールスキルEnextExp
            UtilComponent.SetLabel(lblAppealSkillExp, string.Format(formatAppealSkillExp, nextExp));
        }
        else
        {
            // lblAppealSkillExp is not touched in this branch, so it keeps whatever text it had
            // before.
            UtilComponent.SetLabel(lblAppealSkillLv, formatAppealSkillLvZero);
        }

        // アピールスキル名
        UtilComponent.SetLabel(lblAppealSkillName, uCharaData.appealSkillName);

        // アピールスキル説明
        UtilComponent.SetLabel(lblAppealSkillComment, uCharaData.appealSkillComment);
    }

    /// <summary>
    /// MstCharaDataをセットする
    /// </summary>
    /// <param name="mCharaData">MstCharaData</param>
    protected virtual void SetCharaData(MstCharaData mCharaData)
    {
        // With no master data, nothing is shown.
        if (mCharaData == null)
        {
            return;
        }

        // 共通項目のセット
        SetCommonCharaData(mCharaData);

        // レベル
        bool isLeft = false;
        if (lblMaxLevel != null)
        {
            isLeft = true;
        }

        if (isLeft)
        {
            // Master data has no owned level, so the display is fixed at level 1.
            UtilComponent.SetLabel(lblLevel, string.Format(formatLevel, 1));
            UtilComponent.SetLabel(lblMaxLevel, string.Format(formatMaxLevel, mCharaData.maxLv));
        }
        else
        {
            UtilComponent.SetLabel(lblLevel, string.Format(formatLevel, 1, mCharaData.maxLv));
        }

        // 経験値
        UtilComponent.SetLabel(lblExp, string.Format(formatExp, 0));

        // レッドヴァリュー
        UtilComponent.SetLabel(lblRed, string.Format(formatAttribute, mCharaData.startAttributeRedValue));

        // グリーンヴァリュー
        UtilComponent.SetLabel(lblGreen, string.Format(formatAttribute, mCharaData.startAttributeGreenValue));

        // ブルーヴァリュー
        UtilComponent.SetLabel(lblBlue, string.Format(formatAttribute, mCharaData.startAttributeBlueValue));

        // センタースキルLVとEXPを表示するかどうかはフラグで判断する
        if (mCharaData.isCenterSkill == true)
        {
            // センタースキルLv
            UtilComponent.SetLabel(lblCenterSkillLv, string.Format("{0}", 1));

            // センタースキルEXP
            UtilComponent.SetLabel(lblCenterSkillExp, string.Format("{0}", 0));
        }

        // センタースキル名
        UtilComponent.SetLabel(lblCenterSkillName, mCharaData.centerSkillName);

        // センタースキル説明
        UtilComponent.SetLabel(lblCenterSkillComment, mCharaData.centerSkillComment);

        // Master display fixes the appeal skill at level 1 with 0 NEXT experience. Only the
        // maximum level comes from master data.
        if (mCharaData.isAppealSkill == true)
        {
            // アピールスキルはlv1の値固定なので好きな値を適当に入れる（ここでは初期値を入れる）
            MstSkillData firstData = mCharaData.appealSkill;

            // アピールスキルLVはマスターの値を見に行って判定する
            var maxLv = firstData == null ? 1 : Cache.mst.skill[firstData.skillId].Count;

            // アピールスキルLV
            UtilComponent.SetLabel(lblAppealSkillLv, string.Format(formatAppealSkillLv, 1, maxLv));

            // アピールスキルNEXTEXP
            UtilComponent.SetLabel(lblAppealSkillExp, string.Format(formatAppealSkillExp, 0));   
        }
        else {
            UtilComponent.SetLabel(lblAppealSkillLv, formatAppealSkillLvZero);
        }

        // アピールスキル名
        UtilComponent.SetLabel(lblAppealSkillName, mCharaData.appealSkillName);

        // アピールスキル説明
        UtilComponent.SetLabel(lblAppealSkillComment, mCharaData.appealSkillComment);
    }

    /// <summary>
    /// チャラ画像の読み込み
    /// </summary>
    protected virtual void LoadCharaImage()
    {
        // The image loads only when an image view is assigned. Subclasses may override this
        // method, for example to make it do nothing.
        if (charaImageView != null)
        {
            bool isSecret = false;
            // The user record's secret flag takes precedence over the ViewCharaData one.
            if (userCharaData != null)
            {
                isSecret = userCharaData.isSecret;
            }
            else {
                isSecret = viewCharaData.IsSecret;
            }

            // The character id always comes from viewCharaData, so it must be non-null here even
            // on the user path.
            charaImageView.LoadCharaImage(viewCharaData.MCharaData.charaId,isSecret);
        }
    }
}
