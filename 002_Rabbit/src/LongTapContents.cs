/*
 * Fires the onLongTap delegates when a press on this object lasts longer than longTapDuration
 * without a drag, timed with unscaled real time. OnPress and OnDrag record the press and drag
 * state, and Update checks the elapsed time each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class LongTapContents : ContentsBehaviour
{
    private float lastTap;
    private bool isTap;
    private bool isDrag;
    private bool ignoreDrag;
    public List<EventDelegate> onLongTap = new List<EventDelegate> ();
    public float longTapDuration = 1f;

    void OnPress (bool pressed)
    {
        // The press time is stamped only when no press is in progress; the press-state change that
        // follows clears isDrag so that later presses can fire.
        if (!isTap) {
            this.lastTap = Time.realtimeSinceStartup;
        } else {
            isDrag = false;
        }
        isTap = pressed;

    }

    void OnDrag ()
    {
        if (this.ignoreDrag) {
            this.ignoreDrag = false;
        } else {
            isDrag = true;
            // A drag cancels the long tap until the press ends.
            this.lastTap = 0;
        }

    }

    void Update ()
    {
        if (!this.isDrag) {
            // Clearing isTap makes it fire once per press, and ignoreDrag swallows the next drag
            // event.
            if (this.isTap && Time.realtimeSinceStartup - this.lastTap > this.longTapDuration) {
                ignoreDrag = true;
                isTap = false;
                EventDelegate.Execute (this.onLongTap);
            } else if (!this.isTap && Time.realtimeSinceStartup - this.lastTap < this.longTapDuration) {
                this.isTap = false;
                this.lastTap = 0;
            }
        }
    }
}
