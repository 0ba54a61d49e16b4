/// <summary>
/// チュートリアルページのチャプター選択パネル表示オプション.
/// </summary>
public class TutorialChapterSelectPanelDisplayOption : ChapterSelectPanelDisplayOption
{
    public TutorialChapterSelectPanelDisplayOption() { }
    public TutorialChapterSelectPanelDisplayOption(AppData param) : base(param) { }
	/// <summary>
	/// The panel id is tutorial-specific; the other settings come from the base chapter select
	/// option.
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.TUTORIAL_CHAPTER_SELECT; } }
    /// <summary>
    /// Closing and the Android back key are both disabled, so the player cannot leave this panel by
    /// backing out.
    /// </summary>
    public override bool IsClosable { get { return false; } }
    public override bool AndroidBackKeyEnabled { get { return false; } }
}
