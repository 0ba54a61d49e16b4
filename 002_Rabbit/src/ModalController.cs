/*
 * Modal window component driven by a ModalDisplayOption. On appearing it registers itself on the
 * option, starts the open animation and copies title, message, font size and panel size from the
 * option's string-keyed dictionary. It then binds each serialized group of buttons to the option's
 * entry for that button type and picks sprites for the chosen color. Disappearing either requests
 * the close animation state or, without an animator, finishes at once. For list modals, the
 * animation is frozen at speed 0 while the content is built, and resumes after the table and
 * scroll view are laid out over two frames.
 */
using System;
using UnityEngine;

/// <summary> ボタンコンポーネントのテーブル </summary>
[Serializable]
public class BtnCompTable : Serialize.TableBase<BTN_TYPE, ButtonComponent[], BtnCompPair> { }

/// <summary> ペア </summary>
[Serializable]
public class BtnCompPair : Serialize.KeyAndValue<BTN_TYPE, ButtonComponent[]>
{
    /// <summary>
    /// Pairs one BTN_TYPE key with its array of buttons for the serialized table.
    /// </summary>
    public BtnCompPair(BTN_TYPE key, ButtonComponent[] value) : base(key, value) { }
}

/// <summary>
/// Content and button behaviour come from the ModalDisplayOption passed in as prefabDispOpt.
/// </summary>
public class ModalController : PrefabBehaviour
{
    [SerializeField] private UIPanel modalPart;

    [SerializeField] protected UILabel lblTitle;
    [SerializeField] protected UILabel lblMessage;
    [SerializeField] protected Animator animatorModal;
    [SerializeField] protected UISprite mdlBack;
    [SerializeField] protected UISprite mdlArea;
    [SerializeField] protected UISprite mdlRightCancel;
    [SerializeField] protected UISprite mdlDoneBtn;     // ボタン背景
    [SerializeField] protected UISprite mdlCancelBtn;   // ボタン背景

    /// <summary>
    /// Each BTN_TYPE maps to an array, so one button option can drive several buttons.
    /// </summary>
    [SerializeField]
    private BtnCompTable BtnCompTable;

    /// <summary>
    /// 1フレーム待ってから表示
    /// </summary>
    [SerializeField]
    protected bool waitApearOneFrame;

    public ModalDisplayOption modalDispOpt
    {
        // The as-cast yields null when the modal was shown with a plain DisplayOption, and
        // ViewActionWillApper dereferences the result, so a ModalDisplayOption is required.
        get { return prefabDispOpt as ModalDisplayOption; }
    }

    protected override void ViewActionWillApper()
    {
        // Registering on the option lets code that holds the option, such as its button options,
        // reach this modal.
        modalDispOpt.Modal = this;

        ViewModalAnimation();

        if (modalDispOpt.option.ContainsKey("title"))
        {
            // Values are cast, not converted: title and message must be strings, and fontSize must
            // be a boxed int. A boxed 24L, for example, would fail to unbox.
            UtilComponent.SetLabel(lblTitle, (string)modalDispOpt.option["title"]);
        }
        if (modalDispOpt.option.ContainsKey("message"))
        {
            UtilComponent.SetLabel(lblMessage, (string)modalDispOpt.option["message"]);
        }
        if (modalDispOpt.option.ContainsKey("fontSize"))
        {
            // Only the message label takes the font size.
            lblMessage.fontSize = (int)modalDispOpt.option["fontSize"];
        }
        if (modalDispOpt.option.ContainsKey("size"))
        {
            var size = (APP_DEFINE.MODAL.SIZE)modalDispOpt.option["size"];

            if (modalPart != null)
            {
                switch (size)
                {
                    case APP_DEFINE.MODAL.SIZE.SMALL:
                        // Sizes map to fixed rects at the origin: SMALL 616×366, MEDIUM 780×460,
                        // LARGE 940×620. Any other value, or a missing modalPart, leaves the panel
                        // unchanged.
                        modalPart.SetRect(0f, 0f, 616f, 366f);
                        break;

                    case APP_DEFINE.MODAL.SIZE.MEDIUM:
                        modalPart.SetRect(0f, 0f, 780f, 460f);
                        break;

                    case APP_DEFINE.MODAL.SIZE.LARGE:
                        modalPart.SetRect(0f, 0f, 940f, 620f);
                        break;
                    default:
                        break;
                }
            }
        }

        var btncompDict = this.BtnCompTable.GetTable();
        foreach (var keyAndValue in btncompDict)
        {
            // Types without an entry in action keep the setup their buttons had in the prefab.
            if (modalDispOpt.action.ContainsKey(keyAndValue.Key))
            {
                var buttons = keyAndValue.Value;
                foreach (var button in buttons)
                {
                    var customOpt = modalDispOpt.action[keyAndValue.Key];
                    // Every button of one type gets the same option object, bound to this modal's
                    // option before BtnInit.
                    customOpt.SetModalDisplayOption(modalDispOpt);

                    button.BtnInit(customOpt, ButtonComponent.Trigger.OnClick);
                }
            }
        }

        // カラーの設定
        switch (modalDispOpt.ModalColor)
        {
            // Blue is the default color set by ModalDisplayOption; an unlisted color leaves the
            // prefab's sprites in place.
            case ModalColor.Blue:
                UtilComponent.SetSprite(mdlBack, "mdl_back_blue");
                UtilComponent.SetSprite(mdlArea, "mdl_area_blue");
                UtilComponent.SetSprite(mdlRightCancel, "mdl_btn_cancel_blue");
                break;
            case ModalColor.Pink:
                UtilComponent.SetSprite(mdlBack, "mdl_back_pink");
                UtilComponent.SetSprite(mdlArea, "mdl_area_pink");
                UtilComponent.SetSprite(mdlRightCancel, "mdl_btn_cancel_pink");
                break;
            case ModalColor.HallEvent:
                UtilComponent.SetSprite(mdlBack, "mdl_back_star");
                UtilComponent.SetSprite(mdlArea, "mdl_area_rainbow_frame");
                UtilComponent.SetSprite(mdlRightCancel, "mdl_btn_cancel_hilight_black");
                break;
            default:
                break;
        }
        // The done and cancel button backgrounds get the same sprites whatever the color.
        UtilComponent.SetSprite(mdlDoneBtn, "mdl_btn_pink");
        UtilComponent.SetSprite(mdlCancelBtn, "mdl_btn_blue");
        // 表示状態にする
        ViewDidApper();
    }

    protected override void ViewActionWillDisappear()
    {
        if (null == animatorModal)
        {
            // Without an animator, nothing waits for the close animation and the modal hides at
            // once.
            HideWithoutAnimation();
        }
        else
        {
            // アニメーションだった場合、そのアニメ後に消えるのでViewDidDisappearは呼ばず。
            animatorModal.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayClose);
        }
    }

    /// <summary>
    /// 表示時のアニメーション. Subclasses that lay out their content first override it empty and
    /// call base.ViewModalAnimation() once ready.
    /// </summary>
    public virtual void ViewModalAnimation()
    {
        PlayShowAnimation();
    }

    /// <summary>
    /// 表示のアニメーションを再生
    /// </summary>
    public virtual void PlayShowAnimation()
    {
        if (animatorModal == null) return;

        // With the flag set, ModalFlg is set through CallbackWaitForFrame instead of immediately.
        if (waitApearOneFrame)
        {
            // コールするアニメーションが違うので、フレーム待ちするタイプのモーダルはこの処理に切り分ける。
            CallbackWaitForFrame(() => animatorModal.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen));
        }
        else
        {
            animatorModal.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
        }
    }

    /// <summary>
    /// アニメーションを再生せず、即非表示
    /// </summary>
    public virtual void HideWithoutAnimation()
    {
        ViewDidDisappear();
    }

    /// <summary>
    /// Hiding goes through the scene manager rather than this object. The option's IsSystemModal
    /// flag is passed along with the callback and the shadow flag.
    /// </summary>
    protected void HideModal(Action destroyAction = null, bool activeShadow = false)
    {
        // Modalの非表示
        AppMgrs.scene.HideModal(modalDispOpt.IsSystemModal, destroyAction, activeShadow);
    }

    #region リスト表示モーダル

    /// <summary>
    /// リスト表示モーダルの準備. 中身を並べ終わるまで表示アニメーションを止めてから準備完了にする.
    /// </summary>
    protected void ListModalSetInActionPrep(Action viewPreped, UIScrollView scrollView)
    {
        if (animatorModal != null)
        {
            // Speed 0 freezes the animator on its current frame until IEListModalReposition
            // restores speed 1.
            animatorModal.speed = 0;
        }
        viewPreped();
    }

    /// <summary>
    /// リスト表示モーダルの表示. 表示処理の後、1フレームずつ待ってテーブルとスクロールを並べ直し、
    /// 表示アニメーションを再開する. 行が無い(count が 0 以下)ときはテーブルを並べ直さない.
    /// </summary>
    protected void ListModalSetInActionWillApper(Action viewWillApper, UIScrollView scrollView, UITable table, int count)
    {
        viewWillApper();
        // viewWillApper runs right away; the relayout starts on the next frame.
        StartCoroutine(IEListModalReposition(scrollView, table, count));
    }

    private System.Collections.IEnumerator IEListModalReposition(UIScrollView scrollView, UITable table, int count)
    {
        yield return null;
        if (table != null && count > 0)
        {
            // The table is laid out one frame after viewWillApper, so the rows it added exist by
            // then.
            table.Reposition();
        }
        yield return null;
        if (scrollView != null)
        {
            // The scroll view is reset one frame after the table, so it sees the new layout.
            scrollView.ResetPosition();
        }
        if (animatorModal != null)
        {
            // Speed is restored before PlayShowAnimation, so the open state set there actually
            // plays. With waitApearOneFrame, it is deferred once more.
            animatorModal.speed = 1;
        }
        PlayShowAnimation();
    }

    #endregion

    #region アニメーションイベントハンドラー

    /// <summary>
    /// モーダル非表示アニメ完了時によばれる
    /// </summary>
    public void AnimEventHideModal() { }

    #endregion
}
