/// <summary>
/// チュートリアル終了結果パネル
/// </summary>
public class TutorialFinishPanelDisplayOption : PanelDisplayOption
{
    public TutorialFinishPanelDisplayOption() { }
	public TutorialFinishPanelDisplayOption(AppData param) : base(param) { }
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.TUTORIAL_FINISH; } }
	/// <summary>
	/// This panel uses the harmony BGM instead of the default ADV track.
	/// </summary>
	public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.ADV_HARMONY; } }
}
