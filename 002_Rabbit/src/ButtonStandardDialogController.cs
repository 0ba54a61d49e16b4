/*
 * Confirmation dialog whose visible buttons (close, done, cancel) depend on a BUTTON_TYPE.
 * SELF_DESTROY shows only close and hides the dialog by itself once waitSeconds milliseconds have
 * passed, checked every frame in Update. Each button handler ignores input while the dialog is not
 * showing, invokes its stored callback with this dialog, then hides. The Android back button acts
 * like the first visible button among close, cancel and done.
 */
using System;
using UnityEngine;

/// <summary>
/// ボタン付確認ダイアログ共通スクリプト
/// </summary>
public class ButtonStandardDialogController : BaseDialogController
{
    /// <summary>
    /// Adds a button layout to BaseConfig. SetConfig applies the base size and color first, then
    /// the buttons.
    /// </summary>
    public class MyConfig : BaseConfig
    {
        public APP_DEFINE.MODAL.BUTTON_TYPE buttonType;
    }

    public GameObject btnClose;
    public GameObject btnDone;
    public GameObject btnCancel;
    public UIGrid     btnGrid;
    public UIScrollBar bar;

    [SerializeField] private UIScrollView scrollView = null;

    /// <summary>
    /// This is compared with TotalMilliseconds, so the unit is milliseconds: 1500 hides the dialog
    /// after 1.5 seconds.
    /// </summary>
    public int waitSeconds = 1500;
    private bool isSelfDestroy = false;
    private DateTime startTime = DateTime.MinValue;

    public override string Path
    {
        get
        {
            return "Prefabs/Dialog/ButtonStandardDialog";
        }
    }

    public override DialogController SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE buttonType)
    {
        // All three buttons are hidden first, so a layout from an earlier call never lingers.
        UtilComponent.SetActive(btnClose, false);
        UtilComponent.SetActive(btnDone, false);
        UtilComponent.SetActive(btnCancel, false);

        switch (buttonType)
        {
            case APP_DEFINE.MODAL.BUTTON_TYPE.ONE:
                UtilComponent.SetActive(btnDone, true);
                break;
            case APP_DEFINE.MODAL.BUTTON_TYPE.TWO:
                UtilComponent.SetActive(btnDone, true);
                UtilComponent.SetActive(btnCancel, true);
                break;
            case APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM:
                UtilComponent.SetActive(btnClose, true);
                UtilComponent.SetActive(btnDone, true);
                break;
            case APP_DEFINE.MODAL.BUTTON_TYPE.SELF_DESTROY:
                // The timer starts when the button type is set, not when the dialog shows, so any
                // delay before showing counts toward the wait.
                startTime = DateTime.Now;
                isSelfDestroy = true;
                UtilComponent.SetActive(btnClose, true);
                break;

            // 閉じるボタン追加
            case APP_DEFINE.MODAL.BUTTON_TYPE.THREE:
                UtilComponent.SetActive(btnDone, true);
                UtilComponent.SetActive(btnCancel, true);
                UtilComponent.SetActive(btnClose, true);
                break;

            // NONE and any unlisted value show only the close button, so the dialog can always be
            // dismissed.
            case APP_DEFINE.MODAL.BUTTON_TYPE.NONE:
            default:
                UtilComponent.SetActive(btnClose, true);
                break;
        }

        return this;
    }

    public override DialogController SetConfig(DialogController.Config config)
    {
        base.SetConfig(config);
        MyConfig myConfig = config as MyConfig;
        if (null == myConfig)
        {
            return this;
        }

        SetButtonType(myConfig.buttonType);

        return this;
    }
    
    protected override void ViewActionWillApper()
    {
        // Re-lays out the grid after SetButtonType changed which buttons are active.
        btnGrid.Reposition();

        if (bar) {
            // The bar's alpha is checked one frame later. A bar with alpha below 1 is set to 0.5,
            // otherwise to 0.
            CallbackWaitForFrame(() => {
                if (bar.alpha < 1.0f) {
                    bar.value = 0.5f;
                } else {
                    bar.value = 0.0f;
                }
            }, 1);
        }
        base.ViewActionWillApper();
    }

    public void Update()
    {
        if (isSelfDestroy)
        {
            DateTime now = DateTime.Now;
            var elapsed = now - startTime;
            if (elapsed.TotalMilliseconds >= waitSeconds)
            {
                // The flag is cleared before Hide so the timeout triggers Hide only once.
                isSelfDestroy = false;
                Hide();
            }
        }
    }

    public override void OnDecideButton()
    {
        // The IsShowing guard drops repeated taps once the dialog is no longer showing, so the
        // callback does not run twice.
        if (!IsShowing)
        {
            return;
        }
        if (decideAction != null)
        {
            decideAction.Invoke(this);
        }
        Hide();
    }

    public override void OnCancelButton()
    {
        if (!IsShowing)
        {
            return;
        }
        if (cancelAction != null)
        {
            cancelAction.Invoke(this);
        }

        Hide();
    }

    public override void OnCloseButton()
    {
        if (!IsShowing)
        {
            return;
        }
        // At most one callback runs: closeAction when set, otherwise cancelAction. A caller that
        // sets only a cancel action therefore gets it on close too.
        if (closeAction != null)
        {
            closeAction.Invoke(this);
        }
        else if (cancelAction != null)
        {
            cancelAction.Invoke(this);
        }
        Hide();
    }

    /// <summary>
    /// バックボタン挙動
    /// </summary> 
    public override void OnAndroidBackButton()
    {
        if (btnClose.activeInHierarchy)
        {
            OnCloseButton();
            return;
        }
        if (btnCancel.activeInHierarchy)
        {
            OnCancelButton();
            return;
        }
        if (btnDone.activeInHierarchy)
        {
            OnDecideButton();
            return;
        }
        OnCloseButton();
    }
}
