/*
 * Opening settings for the hall page: no background, no dot, and a first panel given by the caller
 * or fixed for entry from home.
 */
using static APP_DEFINE;

internal class HallPageOption : PageDisplayOption
{
    private PanelDisplayOption _firstPanelOption;

    /// <summary>
    ///     履歴復帰用ポイント
    /// </summary>
    /// <param name="firstPanelOption"></param>
    public HallPageOption(PanelDisplayOption firstPanelOption)
    {
        _firstPanelOption = firstPanelOption;
    }

    /// <summary>
    ///     アプリ起動後 ホームから遷移する時用ポイント
    /// </summary>
    /// <param name="pageParams"></param>
    public HallPageOption(AppData pageParams)
    {
        // pageParams is never read, so every entry through this constructor starts on the
        // top-and-preview panel.
        _firstPanelOption = new HallTopAndPreviewPanelOption();
    }

    public override PAGE_ID PageId => PAGE_ID.HALL;
    public override PanelDisplayOption FirstPanelDisplayOption => _firstPanelOption;
    public override BG_TYPE BgType => BG_TYPE.NONE;
    public override bool ActiveDot => false;
}
