/// <summary>
/// Options for the story result panel: the STORY_RESULT id, with both the header and the footer
/// turned off.
/// </summary>
public class StoryResultPanelDisplayOption : PanelDisplayOption
{
    public StoryResultPanelDisplayOption() : base()
    {
    }

    #region デフォルト項目

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.STORY_RESULT; }
    }

    public override bool HasHeader
    {
        get { return false; }
    }

    public override bool HasFooter
    {
        get { return false; }
    }

    #endregion デフォルト項目
}
