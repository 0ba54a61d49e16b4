/*
 * Switches a button-like view between on and off by applying one flag to every optional target at
 * once: sprite, label and widget colours, the button's normal sprite, a replacement sprite name
 * and an animator bool. Targets left unassigned are skipped, so any subset of them can be wired
 * up.
 */
using UnityEngine;

/// <summary>
/// スプライトの切り替え
/// </summary>
public class SpriteSwitchingComponent : ContentsBehaviour
{
    public bool isBtnOn;

    [Header("UISprite")]
    public UISprite uiSprite;              //Uiスプライト

    [Header("UILabel")]
    public UILabel uiLabel;                //ラベル

    [Header("Widets")]
    public UIWidget[] uiWidets;            //ウイジェット

    [Header("UIButton")]
    public UIButton uiButton;              //Uiぼたん

    public string sprite_On;               //オンの時のスプライト

    public string sprite_Off;              //オフの時のスプライト

    public string sprite_Disabled;         //無効時に表示されるスプライト

    [Header("ChangeSprite")]
    public UISprite changeSprite;          //スプライトを変えるスプライト

    public string changeSpriteOn;          //スプライトを変える時のオン

    public string changeSpriteOff;         //スプライトを変える時のオフ

    [Header("Animator")]
    public Animator switchAnimator;        //スプライト切り替え時のアニメーション

    public Color beforeSpriteCol = Color.white;  //オフの時のスプライトの色

    public Color afterSpriteCol = Color.white;   //オンの時のスプライトの色

    public Color beforeLabelCol = Color.white;   //オフの時のラベルの色

    public Color afterlabelCol = Color.white;    //オンの時のラベルの色

    public Color beforeWidetsCol = Color.white;  //オフの時のウイジェットの色

    public Color afterWidetsCol = Color.white;   //オンの時のウイジェットの色

    public string animatorBoolName = "isActive";//boolパラメータの名前

    /// <summary>
    /// スプライトの切りかえ
    /// </summary>
    /// <param name="isActive"> スプライトのオンオフ</param>
    public void SetViewSpriteImage(bool isActive)
    {
        // Stored first, so the current state can be read back even when no target is assigned.
        this.isBtnOn = isActive;

        /* Uiスプライト色変更*/
        if(this.uiSprite) 
        {
            // Unity's object test treats an unassigned or destroyed sprite as false, so the colour
            // is only set on a live component.
            this.uiSprite.color = isActive ? this.afterSpriteCol : this.beforeSpriteCol;
        }

        /*ラベルの色の変更*/
        if (this.uiLabel)
        {
            this.uiLabel.color = isActive ? this.afterlabelCol : this.beforeLabelCol;
        }

        /* ウィジェットの色を変更*/
        if (this.uiWidets != null)
        {
            // One colour is picked for the whole array, and null entries are skipped, so gaps in
            // the array are allowed.
            Color col = isActive ? this.afterWidetsCol : this.beforeWidetsCol;

            foreach(UIWidget ui in uiWidets)
            {
                if(ui != null)
                {
                    ui.color = col;
                }
            }
        }

        /* UIボタンのスプライトを変更*/
        if (this.uiButton)
        {
            this.uiButton.normalSprite = isActive ? this.sprite_On : this.sprite_Off;
            // The disabled sprite does not depend on isActive and is reapplied on every call.
            this.uiButton.disabledSprite = this.sprite_Disabled;
        }

        /* スプライトを別のスプライトに変更*/
        if (this.changeSprite)
        {
            this.changeSprite.spriteName = isActive ? this.changeSpriteOn : this.changeSpriteOff;
        }

        /* アニメーター*/
        if (this.switchAnimator)
        {
            // The parameter name comes from animatorBoolName, so the Animator must define a bool
            // with that name, which defaults to isActive.
            this.switchAnimator.SetBool(this.animatorBoolName, isActive);
        }
    }
}
