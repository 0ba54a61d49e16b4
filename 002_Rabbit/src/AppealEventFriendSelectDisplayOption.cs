/// <summary>
/// Display option for the appeal-event friend-select panel: it reports the
/// EVENT_APPEAL_FRIEND_SELECT panel id and always enables the back action.
/// </summary>
public class AppealEventFriendSelectDisplayOption : LiveFriendSelectPanelDisplayOption
{
    public AppealEventFriendSelectDisplayOption() : base(APP_DEFINE.BGM_ID.NONE, false)
    {
    }

    public AppealEventFriendSelectDisplayOption(AppData param) : base(param)
    {
    }

    /** パネルID */
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_APPEAL_FRIEND_SELECT ;}}

    public override bool HasBackAction {
        get { return true; }
    }
}
