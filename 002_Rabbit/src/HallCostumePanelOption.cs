/*
 * Panel settings for the backstage costume panel. It carries an avatar item id and an event id,
 * plays the hall music, and hides the back button, back action, header and footer.
 */
using static APP_DEFINE;

internal class HallCostumePanelOption : PanelDisplayOption
{
    private readonly int _avatarItemId;

    public HallCostumePanelOption()
    {
    }

    public HallCostumePanelOption(AppData parameter)
    {
        // A null AppData leaves the item id at 0, the same as the parameterless constructor.
        if (parameter != null)
        {
            _avatarItemId = (int) parameter["avatar_item_id"];
        }
    }
    
    public HallCostumePanelOption(int avatarItemId)
    {
        _avatarItemId = avatarItemId;
    }

    /// <summary>
    /// Only the two-argument constructor overwrites this, so EventId is -1 whenever no event id is
    /// passed.
    /// </summary>
    private readonly int _eventId = -1;

    public HallCostumePanelOption(int avatarItemId, int eventId)
    {
        _avatarItemId = avatarItemId;
        _eventId = eventId;
    }

    public int AvatarItemId => _avatarItemId;
    public int EventId => _eventId;

    public override PANEL_ID PanelId => PANEL_ID.HALL_BACKSTAGE_COSTUME;
    public override BGM_ID BgmId => BGM_ID.HALL;

    public override bool ActiveBackButton => false;
    public override bool HasBackAction => false;
    public override bool HasHeader => false;
    public override bool HasFooter => false;
}
