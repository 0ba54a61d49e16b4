/*
 * Carries what the mail content panel needs when it opens: the selected mail, the lock count, the
 * current sort option, the lock state and the master mail data, all exposed read-only. The panel
 * id, the title lookup and the back-button flags are fixed, so every instance opens the same panel
 * with a back button and a back action.
 */
using Rabbit.Mail;

public class MailMessagePanelDisplayOption : PanelDisplayOption
{
    private readonly MailData _mailData;
    private readonly int _lockCount;
    private readonly SortOption _sortOption;
    private readonly bool _isLock;
    public readonly AppData MstMailData;

    /// <summary>
    /// Only this constructor fills the carried values; the AppData constructor hands its argument
    /// to the base and sets none of them.
    /// </summary>
    public MailMessagePanelDisplayOption(MailData mailData, int lockCount, SortOption sortOption, bool isLock, AppData mstMailData)
    {
        this._mailData = mailData;
        this._lockCount = lockCount;
        _sortOption = sortOption;
        _isLock = isLock;
        MstMailData = mstMailData;
    }

    public MailMessagePanelDisplayOption(AppData param) : base(param)
    {
    }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get
        {
            return APP_DEFINE.PANEL_ID.MAIL_CONTENT;
        }
    }

    public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; } }

    public override bool ActiveBackButton
    {
        get { return true; }
    }

    public override bool HasBackAction
    {
        get { return true; }
    }

    public MailData MailData { get { return _mailData; } }

    public int LockCount { get { return _lockCount; } }

    public SortOption SortOption { get { return _sortOption; } }

    public bool IsLock { get { return _isLock; } }
}
