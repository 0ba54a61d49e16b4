/*
 * Extends the base character detail view with a toggle between a character's starting stats and
 * its fully raised stats. Init clears the toggle before the base setup runs, so each new character
 * opens on the starting stats. OnDetail flips the toggle and rewrites the level label, the three
 * attribute labels, the experience gauge and the arousal icons from the master character data.
 * SetMaxButton only sets the button label and shows or hides the button's shadow object.
 */
using UnityEngine;

public class GalleryCharaDetailDataView : BaseCharaDetailDataView
{
    /// <summary> 最大表示ボタン </summary>
    [SerializeField] private GameObject objMaxButton;

    /// <summary> 最大表示ボタン影 </summary>
    [SerializeField] private GameObject objMaxButtomShadow;

    /// <summary> 最大表示ボタンラベル </summary>
    [SerializeField] private UILabel lblMaxButton;

    /// <summary> 最大表示中 </summary>
    private bool isMax = false;

    /// <summary> 初期処理 </summary>
    /// <param name="_charaData">キャラ情報</param>
    public override void Init(ViewCharaData _charaData)
    {
        // Reset before base.Init so that the first OnDetail press for this character always
        // switches to the maximum stats.
        isMax = false;

        base.Init(_charaData);
        return;
    }

    /// <summary> 最大Lv時の表示ボタン押下 </summary>
    public void OnDetail()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The flag is flipped before anything is drawn, so the first press after Init shows the
        // maximum stats and the next press returns to level 1.
        this.isMax = !this.isMax;

        if (this.isMax == true)
        {
            // 最大レベルのステータス計算
            var basicGreen = this.viewCharaData.MCharaData.maxAttributeGreenValue;
            var basicRed = this.viewCharaData.MCharaData.maxAttributeRedValue;
            var basicBlue = this.viewCharaData.MCharaData.maxAttributeBlueValue;
            // The arousal bonus is the per-step increase times the step count, for example 50 per
            // step over 4 steps adds 200; when isRarityOverUR is set, the UR step value and UR
            // count replace both factors.
            var arousalUp = this.viewCharaData.MCharaData.mstCharaStyle.arousalStatusUpValue *
                                    this.viewCharaData.MCharaData.mstCharaStyle.maxArousalCount;

            // 最大ランクがURかどうか
            if (this.viewCharaData.MCharaData.isRarityOverUR == true)
            {
                // 上がり幅を アンプリファー時のものへ変更
                arousalUp = this.viewCharaData.MCharaData.mstCharaStyle.arousalUrStatusUpValue *
                                        this.viewCharaData.MCharaData.mstCharaStyle.maxUrArousalCount;
            }

            // Only the stat of the main attribute receives the bonus; an attribute id matching
            // none of the three cases leaves all three stats at their maximum base values.
            var type = this.viewCharaData.MCharaData.mainAttributeId;
            switch (type)
            {
                case (int)APP_DEFINE.CARD.ATTRIBUTE.GREEN:
                    {
                        basicGreen += arousalUp;
                        break;
                    }
                case (int)APP_DEFINE.CARD.ATTRIBUTE.RED:
                    {
                        basicRed += arousalUp;
                        break;
                    }
                case (int)APP_DEFINE.CARD.ATTRIBUTE.BULE:
                    {
                        basicBlue += arousalUp;
                        break;
                    }
            }

            // The maximum view shows maxLv and fills the gauge up to maxExp, while the other
            // branch shows Lv.1 with zero experience.
            UtilComponent.SetLabel(this.lblLevel,
                                    string.Format("Lv.{0}", this.viewCharaData.MCharaData.maxLv));
            UtilComponent.SetLabel(this.lblGreen, basicGreen, false);
            UtilComponent.SetLabel(this.lblRed, basicRed, false);
            UtilComponent.SetLabel(this.lblBlue, basicBlue, false);
            this.charaExpGauge.InitExpRate(this.viewCharaData.MCharaData, this.viewCharaData.MCharaData.maxExp);
        }
        else
        {
            // Starting stats are taken straight from the master record, with no arousal bonus
            // applied.
            UtilComponent.SetLabel(this.lblLevel, string.Format("Lv.{0}", 1));
            UtilComponent.SetLabel(this.lblGreen, this.viewCharaData.MCharaData.startAttributeGreenValue, false);
            UtilComponent.SetLabel(this.lblRed, this.viewCharaData.MCharaData.startAttributeRedValue, false);
            UtilComponent.SetLabel(this.lblBlue, this.viewCharaData.MCharaData.startAttributeBlueValue, false);
            this.charaExpGauge.InitExpRate(this.viewCharaData.MCharaData, 0);
        }

        // アンプリファー表示
        this.CreateArousalIcon(this.isMax);
        return;
    }

    /// <summary> 最大表示ボタン外見変更 </summary>
    /// <param name="isHideMaxParam">最大レベルステータスを非表示状態にするか</param>
    public void SetMaxButton(bool isHideMaxParam)
    {
        // The label always gets the same message whatever the argument; only the shadow object
        // follows isHideMaxParam.
        UtilComponent.SetLabel(this.lblMaxButton,
                                MST_MESSAGE.CHARA.STATUS_SWITCH);

        // 画像のアルファ値変更
        UtilComponent.SetActive(this.objMaxButtomShadow, isHideMaxParam);

        return;
    }
}
