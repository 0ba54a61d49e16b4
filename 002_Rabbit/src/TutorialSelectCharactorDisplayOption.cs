/// <summary>
/// チュートリアルのキャラ選択パネルの表示設定
/// </summary>
public class TutorialSelectCharactorDisplayOption : PanelDisplayOption
{
    public TutorialSelectCharactorDisplayOption() { }
    public TutorialSelectCharactorDisplayOption(AppData param) : base(param) { }
    /// <summary>
    /// The panel id is tutorial-specific, and the default ADV BGM plays.
    /// </summary>
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.TUTORIAL_SELECT_SR; } }
    public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.ADV_DEFAULT; } }
    /// <summary>
    /// The header and footer are both hidden, so this panel fills the screen.
    /// </summary>
    public override bool HasHeader { get { return false; } }
    public override bool HasFooter { get { return false; } }
}
