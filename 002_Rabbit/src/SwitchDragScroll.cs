/*
 * Lets a scroll view handle a drag only when the drag's first direction matches an axis the view
 * can scroll. It turns the scroll view back on when the drag ends.
 */
using UnityEngine;

public class SwitchDragScroll : GestureComponent {

	public UIScrollView scrollView;

    protected override void EventDraggingStart(DragInfo dragInfo, Vector2 diff)
    { 
        bool flg = false;

        flg |= scrollView.canMoveVertically && dargStartMode.Equals(MODE.UPDOWN);
        flg |= scrollView.canMoveHorizontally && dargStartMode.Equals(MODE.SIDE);

        // A disabled scroll view ignores this drag, so a crosswise gesture is left to other
        // handlers.
        scrollView.enabled = flg;

        base.EventDraggingStart(dragInfo, diff);
    }

	protected override void EventDraggingEnd(DragInfo dragInfo, Vector2 diff)
    {
		scrollView.enabled = true;
        base.EventDraggingEnd(dragInfo, diff);
    }
}
