/// <summary>
/// Base for event dialogs: SetData stores argument 0 as eventId, and subclasses read their later
/// arguments themselves.
/// </summary>
public abstract class EventDialogController : BaseDialogController 
{
    protected int eventId;


    protected EventDialogController () 
    {
    }


    public override DialogController SetData (params object[] args) 
    {
        this.eventId = this.GetArgs<int>(0, args);
        return this;
    }
}
