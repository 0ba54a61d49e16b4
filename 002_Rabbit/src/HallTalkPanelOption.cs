/*
 * Display settings for the hall talk panel. It carries a talk id and a talk unique id for the
 * panel to read, plays hall music, and hides the back button, header and footer.
 */
using static APP_DEFINE;

internal class HallTalkPanelOption : PanelDisplayOption
{
    private readonly int _talkID;
    private readonly int _talkUniqueID;

    internal HallTalkPanelOption(int talkID, int talkUniqueID)
    {
        _talkID = talkID;
        _talkUniqueID = talkUniqueID;
    }

    public int TalkID => _talkID;
    public int TalkUniqueID => _talkUniqueID;

    public override PANEL_ID PanelId => PANEL_ID.HALL_TALK;
    public override BGM_ID BgmId => BGM_ID.HALL;

    public override bool ActiveBackButton => false;
    public override bool HasBackAction => false;
    public override bool HasHeader => false;
    public override bool HasFooter => false;
}
