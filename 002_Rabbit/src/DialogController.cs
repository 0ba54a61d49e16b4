/*
 * Base component for stacked dialogs. Chainable setters configure the title, the message, a decide
 * and a cancel button and the Android back-key behaviour. A button press runs the stored callback
 * and then calls Hide, which reports the dialog to whoever assigned OnHideEvent. Awake records the
 * depth of the root panel and of every child panel, so SetDepth can shift all of them by an offset
 * measured from those recorded values. Appearing and disappearing drive the animator's ModalFlg
 * integer; without an animator, disappearing completes at once.
 */
using UnityEngine;
using System;
using Homebrew;

public class DialogController : PrefabBehaviour
{
    /// <summary>
    /// Callback type for the decide and cancel actions. The button handlers here invoke it with no
    /// arguments, so args arrives as an empty array.
    /// </summary>
    public delegate void ButtonEvent(params object[] args);
    /// <summary>
    /// Receives the dialog that wants to be hidden; Hide passes this.
    /// </summary>
    public delegate void HideEvent(DialogController ctrl);

    /// <summary>
    /// SetSize accepts these values but changes nothing in this class; only an override can act on
    /// them.
    /// </summary>
    public enum Size
    {
        NONE,       // 何も指定しない
        SMALL,      // 小
        MEDIUM,     // 中
        LARGE,      // 大
    }

    /// <summary>
    /// Numbering starts at 1, so default(ColorType), which is 0, matches no member.
    /// </summary>
    public enum ColorType
    {
        Blue = 1,
        Pink,
        HallEvent,
    }

    /// <summary>
    /// Applied by SetConfig: title and message go to their labels, and any nonzero fontSize,
    /// negative included, is applied to the message label only.
    /// </summary>
    public class Config
    {
        public string title;
        public string message;
        public int fontSize;
    }

    [Foldout("Dialog")]
    [SerializeField]
    protected UIPanel panel;

    [Foldout("Dialog")]
    [SerializeField]
    [DisplayName("タイトル")]
    protected UILabel lblTitle;

    [Foldout("Dialog")]
    [SerializeField]
    [DisplayName("内容")]
    protected UILabel lblMessage;

    [Foldout("Dialog")]
    [SerializeField]
    [DisplayName("Animator")]
    protected Animator myAnimator;

    [Foldout("Dialog")]
    [SerializeField]
    [DisplayName("決定ボタン")]
    protected ButtonComponent decideButton;

    [Foldout("Dialog")]
    [SerializeField]
    [DisplayName("キャンセルボタン")]
    protected ButtonComponent cancelButton;

    /// <summary>
    /// Read by OnAndroidBackButton: when true, the back key goes through OnDecideButton and so also
    /// runs decideAction. SetEnableDecideActionOnBackButton can change it at runtime.
    /// </summary>
    [Foldout("Android Backボタン設定")]
    [Header("Backボタン押下時に以下コールバックも実行する")]
    [SerializeField]
    [DisplayName("決定ボタンコールバック")]
    protected bool useDecideActionOnBackButton;

    /// <summary>
    /// Same as the decide flag, but routes the back key through OnCancelButton; when both flags are
    /// true, decide runs first.
    /// </summary>
    [Foldout("Android Backボタン設定")]
    [SerializeField]
    [DisplayName("キャンセルボタンコールバック")]
    protected bool useCancelActionOnBackButton;


    protected const string ROOT_PATH = "Prefabs/Dialog/";

    /// <summary>
    /// Hide invokes this without a null check, so the owner must assign it before any press can
    /// reach Hide.
    /// </summary>
    public HideEvent OnHideEvent;           // 非表示イベント通知用

    /// <summary>
    /// Run by OnDecideButton before Hide; null means no callback. Both SetDecideButton overloads
    /// and SetDecideAction replace it, and passing null clears it.
    /// </summary>
    protected ButtonEvent decideAction;     // 決定処理(Delegate)
    protected ButtonEvent cancelAction;     // キャンセル処理(Delegate)

    /// <summary>
    /// Parallel arrays filled in Awake: defaultChildDepths[i] is the depth childPanels[i] had at
    /// that time.
    /// </summary>
    private UIPanel[] childPanels;
    private int[] defaultChildDepths;




    // ====================================
    #region プロパティ
    // ====================================

    // 共通データ
    public virtual string PrefabName { get { return "Dialog"; } }

    // 共通データ
    public virtual string Path { get { return ROOT_PATH + "DialogController"; } }

    /// <summary>
    /// 深度値
    /// </summary>
    public int Depth
    {
        get
        {
            // Reports 0 when no panel is assigned, so DefaultDepth is 0 in that case too.
            return null != panel ? panel.depth : 0;
        }
    }

    /// <summary>
    /// Captured once in Awake and never updated, so it stays the base that SetDepth subtracts from.
    /// </summary>
    public int DefaultDepth { get; private set; }


    #endregion


    // ============================================================
    #region 形成
    // ============================================================

    public override void Awake()
    {
        // The base Awake runs before the buttons are wired and depths are recorded.
        base.Awake();

        // ボタンイベント
        if (null != decideButton) decideButton.BtnInit(new BtnOption(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, this.OnDecideButton), ButtonComponent.Trigger.OnClick);
        // Default wiring, used until SetCancelButton replaces it: the cancel button gets the
        // BUTTON.NO label and the CANCEL sound, and routes clicks to OnCancelButton.
        if (null != cancelButton) cancelButton.BtnInit(new BtnOption(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, this.OnCancelButton), ButtonComponent.Trigger.OnClick);

        // 深度の記録
        DefaultDepth = Depth;
        // Without a panel, childPanels stays null and SetDepth does nothing.
        if (null != panel)
        {
            // The true argument includes inactive children. Unity also returns the panel on the
            // root object itself, so panel is one of these entries.
            childPanels = panel.GetComponentsInChildren<UIPanel>(true);
            if (null != childPanels)
            {
                var count = childPanels.Length;
                defaultChildDepths = new int[count];
                for (var i = 0; i < count; i++)
                {
                    // These recorded values are the base for every later SetDepth call.
                    defaultChildDepths[i] = childPanels[i].depth;
                }
            }
        }
    }

    /// <summary>
    /// 深度値を設定する
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetDepth(int value)
    {
        if (null != panel)
        {
            // Measured from the recorded default, so calls don't accumulate. With DefaultDepth 10,
            // SetDepth(200) gives -190, and a later SetDepth(100) gives -90, not -290.
            panel.depth = DefaultDepth - value;
            if (null != childPanels)
            {
                var count = childPanels.Length;
                for (var i = 0; i < count; i++)
                {
                    // The root panel's own entry gets the same value as the line above, because
                    // its recorded depth equals DefaultDepth.
                    childPanels[i].depth = defaultChildDepths[i] - value;
                }
            }
        }
    }

    /// <summary>
    /// 引数の取得
    /// </summary>
    protected T GetArgs<T>(int index, params object[] args)
    {
        // Returns default(T) when index is past the end or the element is not a T; a null element
        // counts as not a T. Example: GetArgs<int>(1, "a", 5) gives 5, while GetArgs<int>(0, "a",
        // 5) gives 0.
        if (index < args.Length && args[index] is T)
        {
            return (T)args[index];
        }
        return default(T);
    }

    /// <summary>
    /// ダイアログのサイズ指定
    /// </summary>
    /// <param name="size"></param>
    /// <returns></returns>
    public virtual DialogController SetSize(Size size)
    {
        // Does nothing here and returns this so calls can chain; an override supplies real
        // behaviour.
        return this;
    }

    /// <summary>
    /// 背景色の指定
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public virtual DialogController SetColor(ColorType type)
    {
        return this;
    }

    /// <summary>
    /// 題名の指定
    /// </summary>
    /// <param name="title"></param>
    /// <returns></returns>
    public virtual DialogController SetTitle(string title, int fontSize = 0)
    {
        UtilComponent.SetLabel(lblTitle, title);
        // A fontSize of 0 or below keeps the label's current size; SetMessage follows the same
        // rule.
        if (0 < fontSize)
        {
            lblTitle.fontSize = fontSize;
        }

        return this;
    }

    /// <summary>
    /// 内容の指定
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public virtual DialogController SetMessage(string message, int fontSize = 0)
    {
        UtilComponent.SetLabel(lblMessage, message);
        if (0 < fontSize)
        {
            lblMessage.fontSize = fontSize;
        }

        return this;
    }

    /// <summary>
    /// ボタンのタイプ指定
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public virtual DialogController SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE buttonType)
    {
        // Like SetSize, this is a no-op hook that only returns this.
        return this;
    }

    /// <summary>
    /// 決定ボタンの指定
    /// </summary>
    /// <param name="name">ボタンの表示名</param>
    /// <param name="seId">ボタン押下時に再生するSEID</param>
    /// <param name="callback">コールバック</param>
    /// <returns></returns>
    public virtual DialogController SetDecideButton(string name, APP_DEFINE.SE_ID seId, ButtonEvent callback = null, int fontSize = 0)
    {
        // options
        var option = new BtnOption(name, seId, this.OnDecideButton, fontSize);
        // Clicks on the button always route to OnDecideButton. The caller's callback is stored on
        // its own and runs from there, before Hide.
        return SetDecideButton(option, callback);
    }

    /// <summary>
    /// The callback is stored even when decideButton is null, so the back key can still run it
    /// through OnDecideButton.
    /// </summary>
    public virtual DialogController SetDecideButton(BtnOption option, ButtonEvent callback = null)
    {
        if (null != decideButton)
        {
            decideButton.BtnInit(option, ButtonComponent.Trigger.OnClick);
        }

        decideAction = callback;
        return this;
    }

    /// <summary>
    /// Replaces only the callback; the button's label, sound and click routing stay as they were.
    /// </summary>
    public virtual DialogController SetDecideAction(ButtonEvent callback)
    {
        decideAction = callback;
        return this;
    }


    /// <summary>
    /// キャンセルボタンの指定
    /// </summary>
    /// <param name="name">ボタンの表示名</param>
    /// <param name="seId">ボタン押下時に再生するSEID</param>
    /// <param name="callback">コールバック</param>
    /// <returns></returns>
    public virtual DialogController SetCancelButton(string name, APP_DEFINE.SE_ID seId = APP_DEFINE.SE_ID.CANCEL, ButtonEvent callback = null, int fontSize = 0)
    {
        var option = new BtnOption(name, seId, this.OnCancelButton, fontSize);
        // Same split as the decide button: clicks go to OnCancelButton, and the callback becomes
        // cancelAction.
        return SetCancelButton(option, callback);
    }

    /// <summary>
    /// Unlike the decide overload, callback has no default value here; passing null clears
    /// cancelAction.
    /// </summary>
    public virtual DialogController SetCancelButton(BtnOption option, ButtonEvent callback)
    {
        if (null != cancelButton)
        {
            cancelButton.BtnInit(option, ButtonComponent.Trigger.OnClick);
        }

        cancelAction = callback;
        return this;
    }

    public virtual DialogController SetCancelAction(ButtonEvent callback)
    {
        cancelAction = callback;
        return this;
    }




    /// <summary>
    /// ダイアログの内容設定
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public virtual DialogController SetData(params object[] args)
    {
        // Hook for subclasses that take typed arguments, for example through GetArgs; here it
        // changes nothing.
        return this;
    }

    public virtual DialogController SetConfig(Config config)
    {
        UtilComponent.SetLabel(lblTitle, config.title);
        UtilComponent.SetLabel(lblMessage, config.message);
        // Only the message font is changed, the title keeps its size, and a negative value would
        // also be applied. config itself must not be null.
        if (0 != config.fontSize)
        {
            lblMessage.fontSize = config.fontSize;
        }

        return this;
    }

    /// <summary>
    /// ダイアログが閉じる時のみのイベント通知
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public virtual DialogController SetCloseAction(ButtonEvent callback)
    {
        // Stores nothing in this class, so the callback passed here is dropped unless a subclass
        // overrides this.
        return this;
    }

    /// <summary>
    /// 決定ボタンのアクションを実行するかどうか
    /// </summary>
    /// <param name="isEnabledDecideAction"></param>
    /// <returns></returns>
    public virtual DialogController SetEnableDecideActionOnBackButton(bool isEnabledDecideAction = true)
    {
        // Takes effect on the next back-key press, since OnAndroidBackButton reads the flag each
        // time.
        useDecideActionOnBackButton = isEnabledDecideAction;

        return this;
    }

    /// <summary>
    /// キャンセルボタンのアクションを実行するかどうか
    /// </summary>
    /// <param name="isEnabledCancelAction"></param>
    /// <returns></returns>
    public virtual DialogController SetEnableCancelActionOnBackButton(bool isEnabledCancelAction = true)
    {
        useCancelActionOnBackButton = isEnabledCancelAction;

        return this;
    }
    #endregion


    // ============================================================
    #region 表示
    // ============================================================

    protected override void ViewActionWillApper()
    {
        //  アニメーション再生
        PlayShowAnimation();

        // 表示状態にする
        ViewDidApper();
    }

    /// <summary>
    /// With an animator, only the close state is requested; ViewDidDisappear is not called on this
    /// path.
    /// </summary>
    protected override void ViewActionWillDisappear()
    {
        // アニメーターを持っていない場合、アニメーション再生待ちをせず非表示状態へ変更
        if (null == myAnimator)
        {
            ViewDidDisappear();
        }
        else
        {
            myAnimator.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayClose);
        }
    }

    /// <summary>
    /// 表示のアニメーションを再生
    /// </summary>
    public virtual void PlayShowAnimation()
    {
        // With no animator the open animation is skipped; ViewActionWillApper still calls
        // ViewDidApper right after.
        if (myAnimator == null) return;
        myAnimator.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
    }

    protected virtual void Hide()
    {
        // While IsShowing is false, nothing is reported to OnHideEvent.
        if (!IsShowing) return;

        OnHideEvent(this);
    }

    /// <summary>
    /// アニメーションの終了（キーフレーム呼び出し用）
    /// </summary>
    public void AnimOpenEvent()
    {
        // Animation keyframes call these fixed public methods, which forward to the virtual hooks;
        // both hooks do nothing in this class.
        AnimOpened();
    }

    /// <summary>
    /// アニメーションの終了（キーフレーム呼び出し用
    /// </summary>
    public void AnimExitCloseState()
    {
        AnimExited();
    }


    /// <summary>
    /// アニメーションの終了（通常のアニメーションとして呼び出しされる）
    /// </summary>
    public virtual void AnimOpened()
    {

    }

    /// <summary>
    /// アニメーションの終了（通常のアニメーションとして呼び出しされる）
    /// </summary>
    public virtual void AnimExited()
    {
    }


    /// <summary>
    /// アニメーションを再生せず、即非表示
    /// </summary>
    public virtual void HideWithoutAnimation()
    {
        // Skips the ModalFlg close state and goes straight to the disappeared state.
        ViewDidDisappear();
    }


    public void AnimEventHideModal() { }

    #endregion


    // ============================================================
    #region イベント

    /// <summary>
    /// 決定ボタン押下
    /// </summary>
    public virtual void OnDecideButton()
    {
        // Presses are ignored unless the dialog is showing. The callback runs before Hide, so it
        // sees the dialog while it is still showing.
        if (!IsShowing) return;
        if (null != decideAction)
        {
            decideAction();
        }
        Hide();
    }

    /// <summary>
    /// キャンセルボタン押下
    /// </summary>
    public virtual void OnCancelButton()
    {
        // Same order as OnDecideButton: cancelAction runs first, then Hide.
        if (!IsShowing) return;

        if (null != cancelAction)
        {
            cancelAction();
        }
        Hide();
    }

    /// <summary>
    /// Androidのキーバックボタン
    /// </summary>
    [Obsolete("決定ボタン/キャンセルボタンを実行する際はoverride不要")]
    public virtual void OnAndroidBackButton()
    {
        if (!IsShowing) return;

        // With both flags false, the back key only hides the dialog and runs no callback.
        if (useDecideActionOnBackButton)
        {
            // デリゲートの実行
            OnDecideButton();
        }

        if (useCancelActionOnBackButton)
        {
            // デリゲートの実行
            OnCancelButton();
        }

        // This Hide runs whatever the flags are, after any callback routing above.
        Hide();
    }
    #endregion
}
