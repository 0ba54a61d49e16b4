/*
 * Extension methods that assign textures to a UITexture. The screenshot variant keeps the widget's
 * height and lets its width follow the texture's aspect ratio.
 */
using UnityEngine;

public static class UITextureExtension
{
    /// <summary>
    /// スクリーンショットのテクスチャだと画面比率で崩れるので、それを調整してセットする
    /// </summary>
    /// <param name="self"></param>
    /// <param name="texture"></param>
    public static void SetTextureForScreenshot(this UITexture self, Texture2D texture)
    {
        if (null == self || texture == null) return;

        // Wide textures, with height under 0.7 of width, are assigned as they are; 1920x1080 gives
        // 0.5625 and skips the resizing.
        if ((float)texture.height / texture.width < 0.7f)
        {
            self.mainTexture = texture;
            return;
        }

        // Height is saved first because MakePixelPerfect resizes the widget to the texture's pixel
        // size. Restoring it with BasedOnHeight then derives the width from the aspect ratio.
        int height = self.height;

        self.mainTexture = texture;
        self.MakePixelPerfect();

        self.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        self.height = height;

        self.UpdateAnchors();
    }

    /// <summary>
    /// テクスチャのセット
    /// </summary>
    /// <param name="self"></param>
    /// <param name="texture"></param>
    public static void SetTexture(this UITexture self, Texture texture)
    {
        if (self != null)
        {
            self.mainTexture = texture;
        }
    }
}
