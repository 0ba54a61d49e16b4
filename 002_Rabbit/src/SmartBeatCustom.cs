/*
 * Adds an AppException extension that stores its code and text as SmartBeat extra data, logs the
 * code as a Unity error, then blanks both.
 */
using UnityEngine;

public static class SmartBeatCustom
{

    public static void SendLog(this AppException ae)
    {
        SmartBeat.SmartBeat.addExtraData("AppErrorCode", ae.AppError.Code);
        SmartBeat.SmartBeat.addExtraData("AppErrorDetail", ae.ToString());
        Debug.LogError(ae.AppError.Code);
        // Blanking both keys after the log call leaves these values set only around that one
        // error.
        SmartBeat.SmartBeat.addExtraData("AppErrorCode", string.Empty);
        SmartBeat.SmartBeat.addExtraData("AppErrorDetail", string.Empty);
    }
}
