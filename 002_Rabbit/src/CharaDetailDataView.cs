/*
 * Detail-screen card that adds the trust gauge, appeal skill experience gauge, lock and HOME
 * toggles, brooch skill section and storage lock icons to the base detail view. SetObject switches
 * sections on and off according to the hide flag and whether the user owns the character.
 * SetDetailInfo fills the skill gauge, the trust gauge and the brooch data taken from the current
 * panel option, then runs the base step. SetBroochInfo keeps the brooch skill data in a field so
 * that ShowBroochSkillDetail can later open a dialog with its detail text. UpdateLockInfo and
 * UpdateHomeSetButton only change the check state of their toggles.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チャラ詳細用のキャラデータ
/// </summary>
public class CharaDetailDataView : BaseCharaDetailDataView
{
    [Header("Trust")]
    [SerializeField]
    private GameObject trustGauge;
    [SerializeField]
    private UISprite spNowTrust;
    [SerializeField]
    private UILabel lblNowTrust;
    [SerializeField]
    private GameObject trustMAX;
    [SerializeField]
    private UILabel lbltrust;

    [Header("Skill")]
    [SerializeField]
    private GameObject objSkillInfo;
    [SerializeField]
    private SkillExpGauge skillExpGauge;
    [SerializeField]
    private UITable tbSettingButton;
    
    [SerializeField]
    private GameObject objHideLock; // 非所持キャラの場合、左側に表示する
    [Header("Lock")]
    [SerializeField]
    private GameObject objLock;
    [SerializeField]
    private UILabel lblLock; // label
    [SerializeField]
    private ActiveCheckComponent checkLock; // lock toggle
    public ButtonComponent setLock;

    [Header("HOME")]
    [SerializeField]
    private GameObject objHome;
    [SerializeField]
    private ActiveCheckComponent checkHomeOn;
    public ButtonComponent setHome;
    [SerializeField]
    private UILabel lblSetHome; // label
    [SerializeField]
    private UILabel lblSetingHome; // label

    [Header("Brooch")]
    [SerializeField]
    private GameObject broochObject;
    [SerializeField]
    private UILabel broochSkillLvLabel;
    [SerializeField]
    private UILabel broochSkillNameLabel;
    [SerializeField]
    private UILabel broochSkillEffectLabel;
    [SerializeField]
    private TweenPosition broochSkillEffectTweenPosition;
    /// <summary>
    /// Width of the effect label above which the scrolling tween is enabled.
    /// </summary>
    [SerializeField]
    private int broochTweenActivateThreshold;
    [SerializeField]
    private GameImageView broochIconImage;
    [SerializeField]
    private UIPanel broochMarqueePanel;
    /// <summary>
    /// Applied as the marquee panel's clip region only when the brooch skill detail button is
    /// shown.
    /// </summary>
    [SerializeField]
    private Vector4 broochMarqueePanelAdjustVector;//流れる文字列欄サイズを変更するベクトル
    [SerializeField]
    private GameObject broochSkillDetailButton;
    [SerializeField]
    private int broochSkillDetailFontSize;//スキル詳細ダイアログのフォントサイズ

    [Header("For CharaStorage")]
    [SerializeField]
    private GameObject[] storageLockArray; // キャラ置き場解放の場合のみ利用する
    

    /// <summary>
    /// Holds the skill data of the last brooch that produced any. ShowBroochSkillDetail reads it
    /// for the dialog text.
    /// </summary>
    private IBroochSkillViewData broochSkillViewData;//ブローチスキル用データ格納変数


    /// <summary>
    /// 各オブジェクトのアクティブを切り替えるメソッド
    /// </summary>
    protected override void SetObject(bool isHide)
    {
        // The base setup runs first, and the settings below override it.
        base.SetObject(isHide);
        UtilComponent.SetActive(lblExp, false);
        UtilComponent.SetActive(objHideLock, isHide);
        UtilComponent.SetActive(objLock, !isHide);
        UtilComponent.SetLabel(lblLock, MST_MESSAGE.CHARA.CHARA_LOCK);

        UtilComponent.SetActive(objHome, !isHide);
        UtilComponent.SetLabel(lblSetHome, MST_MESSAGE.CHARA.SET_HOME);
        UtilComponent.SetLabel(lblSetingHome, MST_MESSAGE.CHARA.SETTING_HOME);
        // This value is overwritten a few lines below, where ownership and the appeal skill decide
        // the final state.
        UtilComponent.SetActive(objSkillInfo, !isHide);

        // Lays the button table out again after the lock and HOME objects have changed visibility.
        tbSettingButton.Reposition();

        // Treated as owned only when a user record exists and marks the character as owned.
        bool isOwn = userCharaData != null && userCharaData.isOwnUserChara;
        // Skill info is shown only when the master data has an appeal skill and the character is
        // owned.
        UtilComponent.SetActive(objSkillInfo, !viewCharaData.MCharaData.isAppealSkill ? false : isOwn);
        UtilComponent.SetActive(trustGauge, isOwn);

        // キャラ置き場の鍵表示を切り替える
        if (isOwn && storageLockArray != null)
        {
            // Each storage lock icon follows the record's storage flag. The icons keep their state
            // when the character is not owned.
            for (int i = 0; i < storageLockArray.Length; ++i)
            {
                UtilComponent.SetActive(storageLockArray[i], userCharaData.isStorage);
            }
        }
    }

    /// <summary>
    /// データ情報をセットする
    /// </summary>
    protected override void SetDetailInfo()
    {
        // アピールスキル
        if (userCharaData != null && userCharaData.mstChara.isAppealSkill)
        {
            // The gauge is initialized from the appeal skill id and its current experience.
            skillExpGauge.InitExpRate(
                userCharaData.appealSkill.skillId,
                userCharaData.appealSkillExp
            );
        }

        // Trust
        CreateTrustGauge();

        // ブローチ
        List<UserBroochData> userBroochDataList = AppMgrs.page.GetCurrentPanelOption<CharaDetailPanelDisplayOption>().userBroochDataList;
        // The brooch list comes from the CharaDetailPanelDisplayOption of the page currently open.
        SetBroochInfo(userBroochDataList);
        
        // The base step runs after this view's own sections are filled.
        base.SetDetailInfo();
    }

    /// <summary>
    /// Shows the trust percentage gauge for user characters and hides it when there is no user
    /// record.
    /// </summary>
    private void CreateTrustGauge()
    {
        if (userCharaData != null)
        {
            UtilComponent.SetActive(trustGauge, true);
            UtilComponent.SetLabel(lbltrust, MST_MESSAGE.CHARA.TRUST);
            int trust = userCharaData.trust;
            // Below the maximum, the fill is trust divided by the maximum, so half the maximum
            // gives 0.5. At or above the maximum, only the MAX object is switched on.
            if ( trust < APP_DEFINE.CARD.CHARA_MAX_TRUST_VALUSE)
            {

                // The float cast avoids integer division, which would give 0 for every value below
                // the maximum.
                spNowTrust.fillAmount = (float)( (float) trust / APP_DEFINE.CARD.CHARA_MAX_TRUST_VALUSE);
                lblNowTrust.text = string.Format("{0}%", trust);
            }
            else
            {
                // trustMAX is only ever switched on here. Neither this method nor the branch above
                // turns it off.
                UtilComponent.SetActive(trustMAX, true);
            }
        }   
        else
        {
            UtilComponent.SetActive(trustGauge, false);
        }
    }

    /// <summary>
    /// ブローチ情報のセット
    /// </summary>
    private void SetBroochInfo(List<UserBroochData> userBroochDataList)
    {
        // A null list leaves the brooch section as it was.
        if(userBroochDataList == null) return;

        // The section is visible only when at least one brooch is listed.
        broochObject.SafeActive(userBroochDataList.Count > 0);

        // Every brooch writes into the same labels, so the last one that has skill data is what
        // stays on screen.
        foreach (UserBroochData userBroochData in userBroochDataList)
        {
            // Master brooch data is looked up by the brooch id of the user's brooch.
            MstBroochData broochData = Cache.mst.Brooch[userBroochData.BroochData.BroochId];

            // スキルのレベル別の情報を含んだデータを取得(効果の文字列などはスキル側が持つ)
            broochSkillViewData = Cache.mst.GetSkillViewData(broochData);

            // Brooches without skill view data are skipped and change no label.
            if(broochSkillViewData == null) continue;

            // ブローチスキルレベル
            broochSkillLvLabel.text = userBroochData.BroochData.BroochSkillLv < MST_CONFING.BROOCH_SKILL_MAX_LEVEL ? userBroochData.BroochData.BroochSkillLv.ToString() : MST_MESSAGE.CHARA.BROOCH_SKILL_LEVEL_MAX;

            // ブローチスキル名
            broochSkillNameLabel.text = broochSkillViewData.Name;

            // ブローチスキル効果説明サマリー
            broochSkillEffectLabel.text = broochSkillViewData.Comment;

            // ブローチ画像
            broochIconImage.LoadImage(broochData.BroochId);

            // サマリーが一定の長さ以上なら流れるスキルを適用する.利用しているTweenコンポーネントの短い方に合わせて閾値を調整することを推奨
            broochSkillEffectTweenPosition.enabled = broochSkillEffectLabel.width > broochTweenActivateThreshold;
        }

        // The detail button appears only when some skill data was found and the master
        // configuration flag allows it. broochSkillViewData is not reset before the loop, so a
        // value from an earlier call can also satisfy this check.
        if (broochSkillViewData != null && MST_CONFING.BROOCH_SKILL_DETAIL_DISPLAY_FLAG)
        {
            broochSkillDetailButton.SafeActive(true);
            // Resizes the scrolling text area so that it fits beside the detail button.
            broochMarqueePanel.baseClipRegion = broochMarqueePanelAdjustVector;
        }
    }

    /// <summary>
    /// ロックのチェック状態を切り替える
    /// </summary>
    /// <param name="isLock"></param>
    public void UpdateLockInfo(bool isLock)
    {
        // Sets the lock toggle's check state to the given value.
        checkLock.OnButton(isLock, null);
    }

    /// <summary>
    /// HOMEのチェック状態を変更する
    /// </summary>
    /// <param name="isSetHome"></param>
    public void UpdateHomeSetButton(bool isSetHome)
    {
        // Sets the HOME toggle's check state to the given value.
        checkHomeOn.OnButton(isSetHome, null);
    }

    /// <summary>
    /// ブローチスキルの情報を表示する
    /// </summary>
    public void ShowBroochSkillDetail()
    {
        // Does nothing while another process is running.
        if (isProcess || IsProcess(true, true, true, true))
        {
            return;
        }

        // Opens a left-aligned message dialog with the stored brooch skill's detail text at the
        // configured font size.
        DialogManager.Show<MessageDialogController>(false).SetMessageAlignment(NGUIText.Alignment.Left).SetMessage(broochSkillViewData.DetailComment, broochSkillDetailFontSize);
    }
}
