/// <summary>
/// Panel options for character staging, shown without a header or footer.
/// </summary>
public class CharaStagingPanelDisplayOption : PanelDisplayOption
{

    #region --Property--

    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.CHARA_STAGING; } }
    public override bool isHeader { get { return false; } }
    public override bool isFooter { get { return false; } }

    #endregion --Property--

    #region --Constructor--

    public CharaStagingPanelDisplayOption() { }
    public CharaStagingPanelDisplayOption(AppData param) : base(param) { }

    #endregion --Constructor--
}
