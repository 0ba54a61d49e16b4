/// <summary>
/// Tapping next opens the end dialog; its decide action moves to the run-game scene with the title
/// panel, and its cancel action moves to the home panel.
/// </summary>
public class RunGameEndPanelController : PanelController
{
    public void OnTapNext()
    {
        // ダイアログ表示
        DialogManager.Show<RunGameEndDialog>(false)
            .SetDecideAction((_) =>
            {
                AppMgrs.scene.Next(new RunGameDisplayOption(), new RunGameTitlePanelDisplayOption(), true);
            })
            .SetCancelAction((_) =>
            {
                AppMgrs.scene.Next(new HomePageDisplayOption(), new HomePanelDisplayOption(), true);
            });
    }
}
