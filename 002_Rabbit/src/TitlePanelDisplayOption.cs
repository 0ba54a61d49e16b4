/// <summary>
/// Selects the title top panel with header and footer hidden. The AppData constructor passes its
/// data to the base option, and the parameterless one uses the base's parameterless constructor.
/// </summary>
public class TitlePanelDisplayOption : PanelDisplayOption
{
    public TitlePanelDisplayOption()
    {
    }

    public TitlePanelDisplayOption(AppData param) : base(param)
    {
    }

    /// <summary>
    /// パネルキーを返します。
    /// </summary>
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.TITLE_TOP; } }

	/// <summary>
	/// フッタ表示をするかどうか
	/// </summary>
	public override bool HasFooter { get { return false; } }

	/// <summary>
	/// ヘッダ表示をするかどうか
	/// </summary>
	public override bool HasHeader { get { return false; } }
}
