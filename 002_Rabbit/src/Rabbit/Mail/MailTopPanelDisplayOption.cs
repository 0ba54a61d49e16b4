/*
 * Holds the tab and the sort direction used to open the mail top panel. SortOption defaults to the
 * unread tab in descending order, and two options match when both the tab and the direction are
 * equal. The display option fixes the panel id, looks up the title by that id and hides the back
 * button; its AppData constructor always uses the default sort.
 */
namespace Rabbit.Mail
{
    public class SortOption
    {
        readonly TAB_TYPE _tabType;

        public readonly bool IsDesc;

        public SortOption(TAB_TYPE tabType, bool _isDesc)
        {
            _tabType = tabType;
            IsDesc = _isDesc;
        }

        public SortOption()
        {
            _tabType = TAB_TYPE.UNREAD;
            IsDesc = true;
        }

        public TAB_TYPE TabType { get { return _tabType; } }

        /// <summary>
        /// This overload does not override object.Equals, so == and collections still compare
        /// SortOption by reference; only direct calls compare the fields.
        /// </summary>
        public bool Equals(SortOption option)
        {
            if (_tabType != option.TabType) return false;
            if (IsDesc != option.IsDesc) return false;
            return true;
        }
    }

    public class MailTopPanelDisplayOption : PanelDisplayOption
    {
        readonly SortOption _sortOption;

        public MailTopPanelDisplayOption(SortOption sortOption)
        {
            _sortOption = sortOption;
        }

        public MailTopPanelDisplayOption(AppData param) : base(param)
        {
            _sortOption = new SortOption();
        }

        public override APP_DEFINE.PANEL_ID PanelId
        {
            get
            {
                return APP_DEFINE.PANEL_ID.MAIL_TOP;
            }
        }

        public override string Title
        {
            get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; }
        }

        public override bool ActiveBackButton
        {
            get { return false; }
        }

        public SortOption SortOption { get { return _sortOption; } }
    }
}
