/// <summary>
/// ストーリー選択パネルの表示オプション.
/// </summary>
public class TutorialStorySelectPanelDisplayOption : StorySelectPanelDisplayOption
{
	public TutorialStorySelectPanelDisplayOption() : base() { }
	public TutorialStorySelectPanelDisplayOption(AppData param) : base(param) { }

	/// <summary>
	/// Only the panel id and closability differ from the base story select option.
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.TUTORIAL_STORY_SELECT; } }

    /// <summary>
    /// Closing is disabled, so the player cannot leave this panel by closing it.
    /// </summary>
    public override bool IsClosable { get { return false; } }
}
