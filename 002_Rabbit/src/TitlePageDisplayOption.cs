/// <summary>
/// Opens the title page, whose first panel is always a new TitlePanelDisplayOption. The constructor
/// that takes AppData ignores its argument.
/// </summary>
public class TitlePageDisplayOption : PageDisplayOption
{
    public TitlePageDisplayOption()
    {
    }

    public TitlePageDisplayOption(AppData appData)
    {
    }

    /// <summary>
    /// ページキーを返します。
    /// </summary>
    public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.TITLE; } }

	/// <summary>
	/// 最初のパネル表示オプションを返します。
	/// </summary>
	public override PanelDisplayOption FirstPanelDisplayOption { get { return new TitlePanelDisplayOption(); } }
}
