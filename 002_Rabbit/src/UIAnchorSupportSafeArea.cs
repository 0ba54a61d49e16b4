/*
 * Replaces NGUI's UIAnchor update so that an anchor tied directly to the UI camera uses the device
 * safe area instead of the whole camera rectangle. Each update builds a rectangle from, in order
 * of preference, the container's widget bounds, its panel's screen or clip area, the container's
 * bounds relative to its parent, or the camera's pixel rect trimmed to the safe area. It then
 * picks a point on that rectangle from the chosen side, adds the pixel and relative offsets,
 * converts the point to world space and moves the transform.
 */
using UnityEngine;

/// <summary>
/// IPhoneセーフティエリア対応。
/// </summary>
public class UIAnchorSupportSafeArea : UIAnchor
{
    protected override void Update()
    {
        // Leaves the position alone while an animation on the anchor is playing, so anchoring does
        // not fight the animation.
        if (this.mAnim != null && this.mAnim.enabled && this.mAnim.isPlaying)
        {
            return;
        }
        bool isPixelRect = false;
        UIWidget widget = this.container != null ? this.container.GetComponent<UIWidget>() : null;
        UIPanel panel = (this.container != null || widget != null) ? this.container.GetComponent<UIPanel>() : null;
        if (widget != null)
        {
            Bounds bounds = widget.CalculateBounds(this.container.transform.parent);
            this.mRect.x = bounds.min.x;
            this.mRect.y = bounds.min.y;
            this.mRect.width = bounds.size.x;
            this.mRect.height = bounds.size.y;
        }
        else if (panel != null)
        {
            if (panel.clipping == UIDrawCall.Clipping.None)
            {
                // Half the UI units per screen pixel: activeHeight 720 on a 1440-pixel-high screen
                // gives 0.25, so a 2560-pixel width yields xMin -640 and xMax 640. Without a root
                // it falls back to 0.5.
                float halfUnitsPerPixel = (!(this.mRoot != null)) ? 0.5f : ((float)this.mRoot.activeHeight / (float)Screen.height * 0.5f);
                this.mRect.xMin = -(float)Screen.width * halfUnitsPerPixel;
                this.mRect.yMin = -(float)Screen.height * halfUnitsPerPixel;
                this.mRect.xMax = -this.mRect.xMin;
                this.mRect.yMax = -this.mRect.yMin;
            }
            else
            {
                Vector4 finalClipRegion = panel.finalClipRegion;
                // finalClipRegion holds the centre in x, y and the size in z, w, so the corner is
                // the centre minus half the size.
                this.mRect.x = finalClipRegion.x - finalClipRegion.z * 0.5f;
                this.mRect.y = finalClipRegion.y - finalClipRegion.w * 0.5f;
                this.mRect.width = finalClipRegion.z;
                this.mRect.height = finalClipRegion.w;
            }
        }
        else if (this.container != null)
        {
            Transform parent = this.container.transform.parent;
            Bounds bounds = (!(parent != null)) ? NGUIMath.CalculateRelativeWidgetBounds(this.container.transform) : NGUIMath.CalculateRelativeWidgetBounds(parent, this.container.transform);
            this.mRect.x = bounds.min.x;
            this.mRect.y = bounds.min.y;
            this.mRect.width = bounds.size.x;
            this.mRect.height = bounds.size.y;
        }
        else
        {
            // With nothing to anchor against, this frame is skipped and runOnlyOnce is not
            // applied.
            if (!(this.uiCamera != null))
            {
                return;
            }
            isPixelRect = true;
            this.mRect = this.uiCamera.pixelRect;

            // IHPHONEセーフエリア対応
            var safeArea = AppScreenManager.safeAreaSize;
            // Centres the safe area horizontally and puts its top on the camera's top edge; a
            // 1125x2436 pixel rect with a 1125x2300 safe area gives x 0, y 136, width 1125, height
            // 2300. The right side reads the pixel rect before it is replaced.
            this.mRect = new Rect(
                (mRect.width - safeArea.x) / 2f,
                mRect.height - safeArea.y,
                safeArea.x,
                safeArea.y);
        }
        float xMin = this.mRect.xMin;
        float xMax = this.mRect.xMax;
        float yMin = this.mRect.yMin;
        float yMax = this.mRect.yMax;
        float centerX = (xMin + xMax) * 0.5f;
        float centerY = (yMin + yMax) * 0.5f;
        Vector3 position = Vector3.zero;
        position.x = centerX;
        position.y = centerY;
        // Right-hand sides take xMax, Top and Bottom the centre, the rest xMin; top sides take
        // yMax, Left and Right the centre, the rest yMin. Center skips all this and keeps the
        // centre.
        if (this.side != UIAnchor.Side.Center)
        {
            if (this.side == UIAnchor.Side.Right || this.side == UIAnchor.Side.TopRight || this.side == UIAnchor.Side.BottomRight)
            {
                position.x = xMax;
            }
            else if (this.side == UIAnchor.Side.Top || this.side == UIAnchor.Side.Center || this.side == UIAnchor.Side.Bottom)
            {
                position.x = centerX;
            }
            else
            {
                position.x = xMin;
            }
            if (this.side == UIAnchor.Side.Top || this.side == UIAnchor.Side.TopRight || this.side == UIAnchor.Side.TopLeft)
            {
                position.y = yMax;
            }
            else if (this.side == UIAnchor.Side.Left || this.side == UIAnchor.Side.Center || this.side == UIAnchor.Side.Right)
            {
                position.y = centerY;
            }
            else
            {
                position.y = yMin;
            }
        }
        float width = this.mRect.width;
        float height = this.mRect.height;
        // relativeOffset is a fraction of the rect size; 0.1 on a 1000-wide rect moves the point
        // 100 units, added to pixelOffset.
        position.x += this.pixelOffset.x + this.relativeOffset.x * width;
        position.y += this.pixelOffset.y + this.relativeOffset.y * height;
        if (isPixelRect)
        {
            if (this.uiCamera.orthographic)
            {
                position.x = Mathf.Round(position.x);
                position.y = Mathf.Round(position.y);
            }
            // Keeps the anchor's current distance from the camera so converting back to world
            // space does not change its depth.
            Vector3 screenPoint = this.uiCamera.WorldToScreenPoint(this.mTrans.position);
            position.z = screenPoint.z;
            position = this.uiCamera.ScreenToWorldPoint(position);
        }
        else
        {
            // In these cases the point is in the panel's or container parent's local space, so it
            // is rounded there before being transformed to world space, and z keeps the current
            // world z.
            position.x = Mathf.Round(position.x);
            position.y = Mathf.Round(position.y);
            if (panel != null)
            {
                position = panel.cachedTransform.TransformPoint(position);
            }
            else if (this.container != null)
            {
                Transform parent = this.container.transform.parent;
                if (parent != null)
                {
                    position = parent.TransformPoint(position);
                }
            }
            position.z = this.mTrans.position.z;
        }
        // Writes only when the position changed, so an unchanged anchor does not touch its
        // transform every frame.
        if (this.mTrans.position != position)
        {
            this.mTrans.position = position;
        }
        if (this.runOnlyOnce && Application.isPlaying)
        {
            base.enabled = false;
        }
    }
}
