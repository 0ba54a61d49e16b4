/// <summary>
/// ストーリーページの表示オプション.
/// </summary>
public class TutorialStoryPageDisplayOption : StoryPageDisplayOption
{
	public TutorialStoryPageDisplayOption() : base() { }
    /// <summary>
    /// The appData argument is ignored, and the base parameterless constructor runs instead.
    /// </summary>
    public TutorialStoryPageDisplayOption(AppData appData) : base()
    {
	}

	public override APP_DEFINE.PAGE_ID PageId
	{
		// The page id is the regular STORY page, not a tutorial-specific one.
		get { return APP_DEFINE.PAGE_ID.STORY; }
	}

	public override PanelDisplayOption FirstPanelDisplayOption
	{
		get
		{
			// The story page opens on the tutorial chapter select, which cannot be closed or
			// backed out of.
			var option = new TutorialChapterSelectPanelDisplayOption();
			return option;
		}
	}

    public override APP_DEFINE.BG_TYPE BgType
    {
        get
        {
            return APP_DEFINE.BG_TYPE.STRIPE_BULE;
        }
    }
}
