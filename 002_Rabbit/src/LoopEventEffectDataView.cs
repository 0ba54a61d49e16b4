/*
 * A numbered row in the loop-event effect list. The sprites and button text switch between active
 * and inactive looks according to the unlock flag, and a click runs the supplied callback.
 */
using System;
using UnityEngine;

// ループイベント 機能遷移ビュー
public class LoopEventEffectDataView : BaseDataView
{
    /// <summary>番号背景</summary>
    [SerializeField, DisplayName("番号背景")] private UISprite numberSprite;

    /// <summary>番号文言</summary>
    [SerializeField, DisplayName("番号文言")] private UILabel numberLabel;

    /// <summary>タイトルラベル</summary>
    [SerializeField, DisplayName("タイトル")] private UILabel titleLabel;

    /// <summary>ボタン背景</summary>
    [SerializeField, DisplayName("ボタン背景")] private UISprite buttonSprite;

    /// <summary>ボタン文言</summary>
    [SerializeField, DisplayName("ボタン文言")] private UILabel buttonLabel;

    /// <summary>ボタンコンポーネント</summary>
    [SerializeField, DisplayName("ボタンコンポーネント")] private ButtonComponent buttonComponent;

    /// <summary>
    /// ビューの初期化
    /// </summary>
    public void Init(int _index, MstEventLoopEffectData _mstEffectData, bool _isUnlock, Action callback)
    {
        // The sprite names are picked by the unlock flag, and the same choice drives the button
        // sprite and text below.
        UtilComponent.SetSprite(this.numberSprite, (_isUnlock == false) ? "num_back_inactive" : "num_back_active");
        UtilComponent.SetLabel(this.numberLabel, _index, false);
        UtilComponent.SetLabel(this.titleLabel, _mstEffectData.Title);
        UtilComponent.SetSprite(this.buttonSprite, (_isUnlock == false) ? "btn_back_inactive" : "btn_back_active");
        UtilComponent.SetLabel(this.buttonLabel, (_isUnlock == false) ? MST_MESSAGE.LOOP_EVENT.STAGE_EFFECT_VIEW_INACTIVE : MST_MESSAGE.LOOP_EVENT.STAGE_EFFECT_VIEW_ACTIVE);

        // ボタン処理の設定
        if (this.buttonComponent != null)
        {
            // The button is only wired when a component is assigned. The click runs the callback
            // whether or not the row is unlocked, and a null callback is skipped.
            this.buttonComponent.BtnInit(() =>
            {
                if (callback != null) callback();
            },
            ButtonComponent.Trigger.OnClick);
        }
    }
}
