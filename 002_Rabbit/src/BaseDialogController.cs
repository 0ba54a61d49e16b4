/*
 * Common base for dialogs. It wires an optional × button, resizes the panel to one of three fixed
 * sizes, and applies a color theme through sprite names. SetConfig passes the config to the parent
 * first, then applies size and then color when the config is a BaseConfig. The close handler runs
 * the stored close callback before hiding, and subclasses override it to add their own guards.
 */
using UnityEngine;


public class BaseDialogController : DialogController
{
    /// <summary>
    /// Carries size and color for SetConfig. A plain Config that is not a BaseConfig leaves both
    /// untouched.
    /// </summary>
    public class BaseConfig : Config
    {
        public Size size;
        public ColorType color;
    }

    [Homebrew.Foldout("Base Dialog", false)]
    [SerializeField] [DisplayName("×ボタン")] protected ButtonComponent closeButton;
    [Homebrew.Foldout("Base Dialog", false)]
    [SerializeField] protected UISprite mdlBack;
    [Homebrew.Foldout("Base Dialog", false)]
    [SerializeField] protected UISprite mdlArea;
    [Homebrew.Foldout("Base Dialog", false)]
    [SerializeField] protected UISprite mdlRightCancel;
    [Homebrew.Foldout("Base Dialog", false)]
    [SerializeField] protected UISprite mdlDoneBtn;
    [Homebrew.Foldout("Base Dialog", false)]
    [SerializeField] protected UISprite mdlCancelBtn;
    protected DialogController.ButtonEvent closeAction;

    public override void Awake()
    {
        base.Awake();
        // The × button is optional. Without it, no click handler is registered, and OnCloseButton
        // is only reached through other callers.
        if (null != closeButton)
        {
            closeButton.BtnInit(OnCloseButton, ButtonComponent.Trigger.OnClick);
        }
    }

    public override DialogController SetSize(Size size)
    {
        // Without a panel there is nothing to resize, so the call does nothing and still returns
        // this for chaining.
        if (null == panel)
        {
            return this;
        }

        // SMALL gives 616×366, MEDIUM 780×460 and LARGE 940×620. Any other size leaves the rect
        // unchanged.
        switch (size)
        {
            case DialogController.Size.SMALL:
                panel.SetRect(0, 0, 616, 366);
                break;

            case DialogController.Size.MEDIUM:
                panel.SetRect(0, 0, 780, 460);
                break;

            case DialogController.Size.LARGE:
                panel.SetRect(0, 0, 940, 620);
                break;
        }

        return this;
    }

    public override DialogController SetColor(ColorType type)
    {
        // An unlisted color type keeps the current back, area and right-cancel sprites.
        switch (type)
        {
            case DialogController.ColorType.Blue:
                UtilComponent.SetSprite(mdlBack, "mdl_back_blue");
                UtilComponent.SetSprite(mdlArea, "mdl_area_blue");
                UtilComponent.SetSprite(mdlRightCancel, "mdl_btn_cancel_blue");
                break;
            case DialogController.ColorType.Pink:
                UtilComponent.SetSprite(mdlBack, "mdl_back_pink");
                UtilComponent.SetSprite(mdlArea, "mdl_area_pink");
                UtilComponent.SetSprite(mdlRightCancel, "mdl_btn_cancel_pink");
                break;
            case DialogController.ColorType.HallEvent:
                UtilComponent.SetSprite(mdlBack, "mdl_back_star");
                UtilComponent.SetSprite(mdlArea, "mdl_area_rainbow_frame");
                UtilComponent.SetSprite(mdlRightCancel, "mdl_btn_cancel_hilight_black");
                break;

        }
        // These two button sprites are reset for every color type, including unlisted ones.
        UtilComponent.SetSprite(mdlDoneBtn, "mdl_btn_pink");
        UtilComponent.SetSprite(mdlCancelBtn, "mdl_btn_blue");
        return this;
    }

    public override DialogController SetConfig(Config config)
    {
        base.SetConfig(config);
        BaseConfig setting = config as BaseConfig;
        if (null == setting)
        {
            return this;
        }
        SetSize(setting.size);
        SetColor(setting.color);
        return this;
    }

    public virtual void OnCloseButton()
    {
        if (closeAction != null)
        {
            // The callback runs before Hide, while the dialog is still showing.
            closeAction.Invoke();
        }
        Hide();
    }

    public override DialogController SetCloseAction(ButtonEvent callback)
    {
        // Replaces any earlier close callback. Passing null clears it, so closing then only hides.
        closeAction = callback;
        return this;
    }

}
