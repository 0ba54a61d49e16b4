/*
 * Turns drag and tap gestures into calls on a LoopContents, using the horizontal or vertical drag
 * offset depending on how the drag started. Once a drag value leaves the accepted range, the drag
 * is ended a single time and further drag events are ignored until the value returns.
 */
using WelvoTo.Util;
using UnityEngine;

public class SwipeContents : WelvoTo.Util.GestureComponent {
    public LoopContents roopContents;
    private bool isDraggEnd;

    protected override void EventDragging(DragInfo dragInfo, Vector2 diff) {
        var direction = this.GetDrirection(diff);
        var directionInt = Mathf.FloorToInt(direction);
        // The floored value must be -1, 0 or 1, so 1.9 keeps dragging while -1.2 floors to -2 and
        // ends the drag.
        if (Mathf.Abs(directionInt) > 1) {
			if (!isDraggEnd) {
				isDraggEnd = true;
				EventDraggingEnd(dragInfo, diff);
			}
            return;
        }
		isDraggEnd = false;
        this.roopContents.Dragging(direction);
    }

    protected override void EventDraggingEnd(DragInfo dragInfo, Vector2 diff) {
        this.roopContents.DraggingEnd(GetDrirection(diff));
    }

  	protected override void EventTap(Vector2 pos) {
		roopContents.ClickEvent();
  	}
    
    private float GetDrirection(Vector2 diff) {
        var direction = diff.x;
        // A drag that started vertically uses the y offset instead of x.
        if (this.dargStartMode == MODE.UPDOWN) {
            direction = diff.y;
        }
        return direction;
    }
}
