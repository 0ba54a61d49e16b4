/// <summary>
/// Hall page controller that adds nothing to PageController.
/// </summary>
public class HallPageController : PageController
{
}
