/*
 * On Awake, resizes the assigned widget, or this object's own UIWidget, to the size that the
 * screen manager's GetExtendSize returns for the chosen axes.
 */
using UnityEngine;

public class ExtendSizeWidgetsComponent : ContentsBehaviour
{
    public UIWidget widget;
    public bool isHorizontal = true;
    public bool isVertical = true;

    public override void Awake ()
    {
        base.Awake ();
        if (widget == null) {
            widget = GetComponent<UIWidget> ();
        }

        ExtendWidget ();
    }

    private void ExtendWidget ()
    {
        var value = (Vector2)AppMgrs.screen.GetExtendSize (new Vector2 (widget.width, widget.height), isHorizontal, isVertical);
        // Widget sizes are integers, so the casts drop any fraction.
        widget.width = (int)value.x;
        widget.height = (int)value.y;
    }
}
