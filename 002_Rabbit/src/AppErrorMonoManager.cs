/*
 * Queues application errors in a shared static list and shows one of them per frame as an error
 * dialog whose buttons either close it or reboot the app. AddException appends from anywhere.
 * Update removes the oldest entry, starts a delayed log upload for it, builds the dialog text and
 * then picks the dialog layout from the error's Behavior. ProcessIncrement runs before the dialog
 * shows, and ProcessDecrement runs only in the default Close button; every other button reboots,
 * and AppManager.Reboot empties the queue through ClearExceptions.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppErrorMonoManager : ContentsBehaviour
{
    /// <summary>
    /// Static, so every instance shares it and it outlives scene loads; the oldest error sits at
    /// the front.
    /// </summary>
    static LinkedList<AppException> appExceptions = new LinkedList<AppException>();

    public static void AddException(AppException appException)
    {
        AppDebug.Log("[AppException] Added.");
        appExceptions.AddLast(appException);
    }

    public static void RemoveException(AppException appException)
    {
        AppDebug.Log("[AppException] Added.");
        // LinkedList.Remove drops the first matching node and returns false, with no error, when
        // the exception is not queued.
        appExceptions.Remove(appException);
    }

    public static void ClearExceptions()
    {
        appExceptions.Clear();
    }

    public void Update()
    {
        // While an earlier error is still being processed, queued errors wait for a later frame.
        if (isProcess)
            return;

        if (appExceptions.Count == 0)
            return;

        AppDebug.Log("[AppException] Processed.");

        // The head is removed before its dialog is shown, so the same error is never shown twice.
        var appException = appExceptions.First.Value;
        appExceptions.Remove(appException);

        ProcessIncrement();

        // The upload runs as a coroutine 2.5 seconds later, while the dialog is already on screen.
        StartCoroutine(SendSmartBeatLog(appException));

        // Behaviors with no case below, such as DB and Storage, leave this empty, so the
        // template's third slot prints nothing.
        var rebootMessage = string.Empty;

        switch (appException.AppError.Behavior)
        {
            case AppError.Type.AppDataKvs:
                rebootMessage = MESSAGE_DEFINE.ERROR.FW.APP_ERROR_KVS;
                break;
            case AppError.Type.RebootModal:
                rebootMessage = MESSAGE_DEFINE.ERROR.FW.APP_ERROR_REBOOT;
                break;
            case AppError.Type.ResumeModal:
                rebootMessage = MESSAGE_DEFINE.ERROR.FW.APP_ERROR_RESUME;
                break;
            default:
                break;
        }

        // Template slots 0 to 3 receive the error message, the error code, the behaviour-specific
        // text and the fixed announcement.
        var message = string.Format(
            MESSAGE_DEFINE.ERROR.FW.APP_ERROR_BASE,
            appException.AppError.Message,
            appException.AppError.Code,
            rebootMessage,
            MESSAGE_DEFINE.ERROR.FW.APP_ERROR_ANNOUNCE
        );

        switch (appException.AppError.Behavior)
        {
            // Any behaviour not listed below, for example ResumeModal, gets a single Close button
            // that only decrements the process count. This is the one path that returns to the
            // running app.
            default:
                DialogManager.Show<AppErrorDialogController>(false)
                    .SetTitle(appException.AppError.Title)
                    .SetMessage(message)
                    .SetData(AppError.Type.RebootModal)
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                    .SetDecideButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE, (args) => { ProcessDecrement(); });
                break;
            case AppError.Type.RebootModal:
                DialogManager.Show<AppErrorDialogController>(false)
                        .SetTitle(appException.AppError.Title)
                        .SetMessage(message)
                        .SetData(AppError.Type.RebootModal)
                        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                        .SetDecideButton(MESSAGE_DEFINE.BUTTON.REBOOT, APP_DEFINE.SE_ID.DONE, (args) => { AppMgrs.app.Reboot(); });
                break;
            // Two buttons are shown, and both the decide and the cancel callbacks reboot.
            case AppError.Type.AppDataKvs:
                DialogManager.Show<AppErrorDialogController>(false)
                    .SetTitle(appException.AppError.Title)
                    .SetMessage(message)
                    .SetData(AppError.Type.AppDataKvs)
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                    .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args) => { AppMgrs.app.Reboot(); })
                    .SetCancelButton(MESSAGE_DEFINE.BUTTON.REBOOT, APP_DEFINE.SE_ID.CANCEL, (args) => { AppMgrs.app.Reboot(); });
                break;
            // RebootToSplash clears the startup flag, so the main scene restarts from the splash
            // page instead of the title.
            case AppError.Type.DB:
                DialogManager.Show<AppErrorDialogController>(false)
                    .SetTitle(appException.AppError.Title)
                    .SetMessage(message)
                    .SetData(AppError.Type.RebootModal)
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                    .SetDecideButton(MESSAGE_DEFINE.BUTTON.REBOOT, APP_DEFINE.SE_ID.DONE, (args) => { AppMgrs.app.RebootToSplash(); });
                break;
            // Uses the standard dialog with a fixed disk-full message, ignoring the formatted
            // message and the error title.
            case AppError.Type.Storage:
                DialogManager
                    .Show<ButtonStandardDialogController>(true)
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                    .SetDecideButton(new BtnOption(MESSAGE_DEFINE.BUTTON.REBOOT, APP_DEFINE.SE_ID.DONE, () => { AppMgrs.app.RebootToSplash(); }))
                    .SetMessage(MESSAGE_DEFINE.ERROR.Storage.DISK_FULL);
                break;
        }
    }

    /// <summary>
    /// Waits 2.5 seconds, then has the exception add its extra data to the log service.
    /// </summary>
    IEnumerator SendSmartBeatLog(AppException appException)
    {
        yield return new WaitForSeconds(2.5f);
        appException.AddExtraDataToSmartBeat();
    }
}
