///-----------------------------------------------------------
/// @file  TrackUserEvent.cs
/// @brief クリックイベントのログ送信用クラス
///
/// OnClickEventByPage で送信
/// 引数に押されたボタンの名前を設定
///
///-----------------------------------------------------------
using UnityEngine;

public class TrackUserEvent
{
    public TrackUserEvent()
    {
    }

    public static void TrackOnClickEventByPage(APP_DEFINE.TRACK_BUTTON_NAME buttonName)
    {
        // ホームの画面の時しか送らない
        if (AppMgrs.page.CurrentPageId != APP_DEFINE.PAGE_ID.HOME)
        {
            return;
        }

        var pageName = AppMgrs.page.CurrentPageId.ToString();
        // The action joins the current panel id and the button name with an underscore; panel A
        // and button B give A_B.
        var actionName = AppMgrs.page.CurrentPanelId + "_" + buttonName;

        MetapsAnalyticsScript.TrackEvent(pageName, actionName);
    }

    /// <summary>
    /// The section is the modal or carousel label, and the action comes from detailType: 0 is info,
    /// 1 is a panel jump or event, and 2 is sub login. Any other value leaves the action empty, so
    /// nothing is sent.
    /// </summary>
    public static void TrackSysInfoEvent(bool calledFromInfoModal, SysInfoData mInfoData)
    {
        if (mInfoData == null)
        {
            return;
        }
        string section;
        if (calledFromInfoModal)
        {
            section = APP_DEFINE.TRACK_SYS_INFO_TYPE.SYS_INFO_MODAL.ToString();
        }
        else
        {
            section = APP_DEFINE.TRACK_SYS_INFO_TYPE.SYS_INFO_CAROUSEL.ToString();
        }

        var action = string.Empty;

        switch (mInfoData.detailType)
        {
            case 0:
                action = APP_DEFINE.TRACK_SYS_INFO_TRANSITION_TYPE.INFO.ToString();
                break;
            case 1:
                if (string.IsNullOrEmpty(mInfoData.panelParams))
                {
                    // A panel jump without parameters is logged as the transition name, an
                    // underscore and the panel id; with parameters it is logged as EVENT.
                    action = APP_DEFINE.TRACK_SYS_INFO_TRANSITION_TYPE.PANEL + "_" + mInfoData.panelId;
                }
                else
                {
                    action = APP_DEFINE.TRACK_SYS_INFO_TRANSITION_TYPE.EVENT.ToString();
                }
                break;
            case 2:
                action = APP_DEFINE.TRACK_SYS_INFO_TRANSITION_TYPE.SUBLOGIN.ToString();
                break;
        }

        if (!string.IsNullOrEmpty(action))
        {
            MetapsAnalyticsScript.TrackEvent(section, action);
        }
    }
}
