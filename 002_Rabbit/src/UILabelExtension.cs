using UnityEngine;

public static class UILabelExtension
{
    /// <summary>
    /// ラベルにテキストを割り当てる
    /// </summary>
    /// <param name="self"></param>
    /// <param name="text"></param>
    public static void SetLabel(this UILabel self, string text)
    {
        if (null != self)
        {
            self.text = text;
        }
    }

    /// <summary>
    /// ラベルのテキストの色を変える
    /// </summary>
    /// <param name="self"></param>
    /// <param name="color"></param>
    public static void SetColor(this UILabel self, Color color)
    {
        if (self != null)
        {
            self.color = color;
        }
    }
}
