/*
 * Extension methods that stretch a RectTransform to fill its parent and test whether its anchors
 * span the parent on each axis.
 */
using UnityEngine;

public static class RectTransformExtension
{
    /// <summary>
    /// 親と同じサイズになるようにする
    /// </summary>
    /// <param name="self"></param>
    public static void Stretched(this RectTransform self, Vector2 boarderSize = default(Vector2), Vector2 anchoredPosition = default(Vector2))
    {
        if (self != null)
        {
            self.anchorMax = Vector2.one;
            self.anchorMin = Vector2.zero;
            // With anchors at 0 and 1, sizeDelta is the size relative to the parent. The default
            // zero fills the parent exactly, and (-20, -20) makes the rect 20 units smaller in
            // width and height.
            self.sizeDelta = boarderSize;
            self.anchoredPosition = anchoredPosition;
        }
    }

    /// <summary>
    /// 横幅が親と同じサイズかどうか
    /// </summary>
    /// <param name="rectTransform"></param>
    /// <returns></returns>
    public static bool IsStretchedX(this RectTransform rectTransform)
    {
        // Checks only the anchors, using exact float equality. A rect anchored 0..1 but inset
        // through sizeDelta still counts as stretched.
        return rectTransform.anchorMin.x == 0f && rectTransform.anchorMax.x == 1f;
    }

    /// <summary>
    /// 高さが親と同じサイズかどうか
    /// </summary>
    /// <param name="rectTransform"></param>
    /// <returns></returns>
    public static bool IsStretchedY(this RectTransform rectTransform)
    {
        return rectTransform.anchorMin.y == 0f && rectTransform.anchorMax.y == 1f;
    }

    /// <summary>
    /// 横幅と高さが親と同じサイズかどうか
    /// </summary>
    /// <param name="rectTransform"></param>
    /// <returns></returns>
    public static bool IsStretchedXY(this RectTransform rectTransform)
    {
        return IsStretchedX(rectTransform) && IsStretchedY(rectTransform);
    }
}
