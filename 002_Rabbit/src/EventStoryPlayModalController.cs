/// <summary>
/// Does nothing during prep but finish, and on OnDone calls the event handler of its
/// EventStoryPlayModalDisplayOption.
/// </summary>
public class EventStoryPlayModalController : ModalController
{
    protected override void ViewActionPrep()
    {
        var dispOpt = modalDispOpt as EventStoryPlayModalDisplayOption;

        ViewPreped();
    }

    public void OnDone()
    {
        var dispOpt = modalDispOpt as EventStoryPlayModalDisplayOption;
        dispOpt.CallEventHandler();
    }
}
