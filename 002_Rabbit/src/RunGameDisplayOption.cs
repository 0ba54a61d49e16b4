/*
 * Page options for the run game: reports the RUN_GAME page id and opens a new title panel option
 * as the first panel.
 */
using UnityEngine;

public class RunGameDisplayOption : PageDisplayOption
{
    public RunGameDisplayOption() : base()
    {
    }

    public RunGameDisplayOption(AppData appData) : base()
    {
    }

    public override APP_DEFINE.PAGE_ID PageId
    {
        get { return APP_DEFINE.PAGE_ID.RUN_GAME; }
    }

    public override PanelDisplayOption FirstPanelDisplayOption
    {
        get { return new RunGameTitlePanelDisplayOption(); }
    }
}
