/// <summary>
/// Page controller subclass that adds no members to PageController.
/// </summary>
public class CommonPageController : PageController
{
}
