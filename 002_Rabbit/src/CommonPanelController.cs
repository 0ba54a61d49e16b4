/// <summary>
/// Panel controller subclass that adds no members to PanelController.
/// </summary>
public class CommonPanelController : PanelController
{
}
