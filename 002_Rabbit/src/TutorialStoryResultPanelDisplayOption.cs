/// <summary>
/// Display option for the tutorial story result panel, with the Android back key disabled. The
/// three-argument form carries the server access, the result reply and the exp from before the
/// story; the other forms leave them unset.
/// </summary>
public class TutorialStoryResultPanelDisplayOption : StoryResultPanelDisplayOption
{
    public TutorialStoryResultPanelDisplayOption () {}

	/// <summary>
	/// The AppData argument is ignored.
	/// </summary>
	public TutorialStoryResultPanelDisplayOption (AppData appData) {}

    public TutorialStoryResultPanelDisplayOption (ServerAccess access, AppData param, int preExp)
    {
        resultAppData = param;
        resultServerAccess = access;
        this.preExp = preExp;
    }
    public override APP_DEFINE.PANEL_ID PanelId
    {
        get{return APP_DEFINE.PANEL_ID.TUTORIAL_STORY_RESULT;}
    }

    public override bool AndroidBackKeyEnabled
    {
        get
        {
            return false;
        }
    }

    public AppData resultAppData { get; private set; }
    public ServerAccess resultServerAccess { get; private set; }
    public int preExp { get; private set; }

}
