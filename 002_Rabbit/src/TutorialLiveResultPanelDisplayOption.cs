/// <summary>
/// ライブリザルトパネル用表示オプション.
/// </summary>
public class TutorialLiveResultPanelDisplayOption : LiveResultPanelDisplayOption
{
    public TutorialLiveResultPanelDisplayOption() : base() { }
    public TutorialLiveResultPanelDisplayOption(AppData param) : base(param) { }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        // Only the panel id differs from the base live result option.
        get { return APP_DEFINE.PANEL_ID.TUTORIAL_LIVE_RESULT; }
    }
}
