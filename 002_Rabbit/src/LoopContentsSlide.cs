/*
 * Animates the loop by sliding this object horizontally by unit per step with a position tween,
 * whose finish calls Destructor to commit the new active item. A move requested against a running
 * one tweens back to the start instead, and a repeat in the same direction is ignored. While
 * dragging, the object follows the drag value scaled by unit, and UpdateActive recentres it
 * whenever the active item changes.
 */
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;

public class LoopContentsSlide : LoopContents {
    public float duration = 1f;
    public float unit = 640f;
    
    public override void MoveCount(int direction, int slideCount = 1) {
        if (this.contentInfos.Length == 1) {
            return;
        }
        if (isPlaying) {
            if (this.direction != direction) {
                // A direction of 0 targets x = 0, so the running slide is reversed back to its
                // starting position and Destructor then changes nothing.
                direction = 0;
            } else {
                return;
            }
        }
        // When the direction differs from the last move, the side item of a two-item loop is
        // placed again using the previous direction before the new slide starts.
        if (this.prevDirection != direction) {
            SetParent(true);
        }
        // Moving with direction 1 and one step targets x = -unit, sliding the content left to
        // reveal the next item.
        var pos = new Vector3(
            -direction * slideCount * this.unit, this.transform.localPosition.y, this.transform.localPosition.z
        );
        tween = TweenPosition.Begin(gameObject, duration, pos);
        tween.eventReceiver = gameObject;
        tween.SetOnFinished(Destructor);
        base.MoveCount(direction, slideCount);
    }
    
    private bool dragStart = false;
    public override void Dragging(float direction) {
        base.Dragging(direction);
        if (!this.isDragging) {
            return;
        }
        if (isPlaying) {
            return;
        }
        
        // On the first drag frame of a two-item loop with at least three points, the inactive item
        // is moved to point 0 for positive drags or point 2 otherwise, the side the drag reveals.
        if (!dragStart && contentInfos.Length == 2 && contentPoints.Length > 2) {
            dragStart = true;
            contentInfos.Select((content, index) => new {content, index})
                .Where(pair => pair.index != contentActiveNo)
                .Foreach(pair => {
                    pair.content.parent = contentPoints[(direction > 0) ? 0 : 2];
            });
        }

        this.transform.localPosition = new Vector3(direction * unit, this.transform.localPosition.y, this.transform.localPosition.z);
    }
    
    public override void DraggingEnd(float direction) {
        base.DraggingEnd(direction);
        dragStart = false;
    }
    
    protected override void UpdateActive(int slideCount) {
        // The object snaps back to zero before re-parenting, so the new active item appears in the
        // centre slot.
        transform.localPosition = Vector3.zero;
        base.UpdateActive(slideCount);
    }
    
    protected override void CheckActive() {
        var pos = transform.localPosition;
        // Commits the move once the offset reaches a full unit in either direction.
        if (pos.x >= unit) {
            UpdateActive(this.direction);
        } else if (transform.localPosition.x <= -unit) {
            UpdateActive(this.direction);
        }
    }
}
