/*
 * Carries what the hall friend panel opens with: the fetched friend list and the id of the friend
 * to focus on. It also sets a table-driven title and hall music, and turns off the back button,
 * header and footer.
 */
using System.Collections.Generic;
using static APP_DEFINE;
using Rabbit.Hall.Friend;

internal class HallFriendPanelOption : PanelDisplayOption
{
    private readonly List<FriendResponse> _friendListResponse;
    private readonly string _friendUserId;

    public HallFriendPanelOption(
        List<FriendResponse> friendListResponse,
        string friendUserId)
    {
        _friendListResponse = friendListResponse;
        // HallFriendPanel picks the one list entry whose UserId equals this id, so it must match
        // exactly one entry.
        _friendUserId = friendUserId;
    }

    public List<FriendResponse> FriendListResponse => _friendListResponse;

    public string FriendUserId => _friendUserId;

    public override PANEL_ID PanelId => PANEL_ID.HALL_FRIEND;
    public override string Title => MST_MESSAGE.PANEL_NAME_DICT[PanelId];
    public override BGM_ID BgmId => BGM_ID.HALL;

    public override bool ActiveBackButton => false;
    public override bool HasBackAction => false;
    public override bool HasHeader => false;
    public override bool HasFooter => false;
}
