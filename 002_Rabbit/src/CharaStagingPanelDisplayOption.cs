/// <summary>
/// Display options for the character staging panel: it reports the CHARA_STAGING panel id and asks
/// for neither a header nor a footer, and the AppData constructor passes its data to the base.
/// </summary>
public class CharaStagingPanelDisplayOption : PanelDisplayOption
{

    #region --Property--

    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.CHARA_STAGING; } }
    public override bool HasHeader { get { return false; } }
    public override bool HasFooter { get { return false; } }

    #endregion --Property--

    #region --Constructor--

    public CharaStagingPanelDisplayOption() { }
    public CharaStagingPanelDisplayOption(AppData param) : base(param) { }

    #endregion --Constructor--
}
