/// <summary>
/// Medley event page exposing the EventStamina shared with its panels.
/// </summary>
public class MedleyEventPageController : EventPageController
{
    public EventStamina eventStamina;

    MedleyEventDisplayOption eventDispOpt { get { return prefabDispOpt as MedleyEventDisplayOption; } }
}
