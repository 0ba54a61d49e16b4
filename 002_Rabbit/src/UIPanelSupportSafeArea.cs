/*
 * Makes an NGUI panel size itself to the safe area: the window size is the safe area scaled by the
 * root's pixel-size adjustment, and an unclipped panel's view size is the raw safe area.
 */
using UnityEngine;

public class UIPanelSupportSafeArea : UIPanel
{
    protected override Vector2 GetWindowSize()
    {
        UIRoot uiRoot = this.root;
        Vector2 windowSize = AppScreenManager.safeAreaSize;
        if (uiRoot != null)
        {
            windowSize *= uiRoot.GetPixelSizeAdjustment(Mathf.RoundToInt(windowSize.y));
        }
        return windowSize;
    }

    public override Vector2 GetViewSize()
    {
        if (this.mClipping != UIDrawCall.Clipping.None)
        {
            return new Vector2(this.mClipRange.z, this.mClipRange.w);
        }
        Vector2 viewSize = AppScreenManager.safeAreaSize;
        return viewSize;
    }
}
