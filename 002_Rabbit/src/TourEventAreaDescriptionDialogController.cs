/*
 * Shows an area description in a scroll view. After the base appear step, the scroll is reset only
 * when the message is taller than the scroll panel.
 */
using UnityEngine;

public class TourEventAreaDescriptionDialogController : BaseDialogController
{
    [SerializeField]
    private UIScrollView _scroll;

    public override string Path { get { return "Prefabs/Dialog/Event/TourEventAreaDescriptionDialog"; } }

    protected override void ViewActionWillApper()
    {
        base.ViewActionWillApper();

        if (lblMessage.height > _scroll.panel.height)
        {
            _scroll.ResetPosition();
        }
    }
}
