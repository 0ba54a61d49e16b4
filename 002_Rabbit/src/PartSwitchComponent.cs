/*
 * Turns the end of a drag into a part-switch step sent through partChange, on top of
 * SwitchDragScroll's drag handling. The step is reported only while the scroll view is disabled.
 */
using System;
using UnityEngine;

/// <summary>
/// キャラパーツ切替のコンポーネント
/// </summary>
public class PartSwitchComponent : SwitchDragScroll
{
    public Action<int> partChange = null;


    protected override void EventDraggingStart(DragInfo dragInfo, Vector2 diff)
    {
        base.EventDraggingStart(dragInfo, diff);
    }


    protected override void EventDraggingEnd(DragInfo dragInfo, Vector2 diff)
    {
        GetPartSwitichingDirection(diff);
        base.EventDraggingEnd(dragInfo, diff);
    }

    /// <summary>
    /// 切替の方向を伝えます
    /// </summary>
    private void GetPartSwitichingDirection(Vector2 diff)
    {
        if (scrollView.enabled == true)
        {
            return;
        }

        if (partChange == null)
        {
            return;
        }

        // Example: diff.x of 2.7 gives 2 and -0.4 gives -1, while 0.3 floors to 0 and is turned
        // into 1 below.
        int direction = Mathf.FloorToInt(diff.x);
        if (direction == 0)
        {
            direction++;
        }
        partChange(direction);
    }
}
