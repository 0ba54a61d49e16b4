/*
 * On Awake, enlarges the clip region of the assigned panel, or of this object's own UIPanel,
 * through the screen manager's GetExtendRange, limited to the chosen axes and anchored at pivot.
 */
using UnityEngine;

public class ExtendSizePanelComponent : ContentsBehaviour
{
    public UIPanel panel;
    public bool isHorizontal = true;
    public bool isVertical = true;
    public UIWidget.Pivot pivot = UIWidget.Pivot.Center;

    public override void Awake ()
    {
        base.Awake ();
        if (panel == null) {
            panel = GetComponent<UIPanel> ();
        }

        ExtendUiPanel ();
    }

    private void ExtendUiPanel ()
    {
        panel.baseClipRegion = AppMgrs.screen.GetExtendRange (panel.baseClipRegion, isHorizontal, isVertical, pivot);
    }
}
