/*
 * Assigns the UILabel on this object a bitmap font, loaded in Awake from Resources/Fonts by
 * fontName.
 */
using UnityEngine;

namespace Rabbit.Utils.Event
{
    /// <summary>
    ///     FontAutoLoaderクラスを改変。BitmapFontをResourcesで取得して
    ///     bitmapFontに直接代入する方式に変更。これによりInspector
    ///     からFontを格納する必要がなくなり、スクリプトで画像の差し替えを完結できるようになりました。
    /// </summary>
    [RequireComponent(typeof (UILabel))]
    public class FontAutoLoader : MonoBehaviour
    {
        public string fontName = "Nitara6-38Font";

        #region MonoBehaviour functions


        // Use this for initialization
        private void Awake()
        {
            // Resources.Load returns null when no such asset exists, and that null is assigned as
            // is.
            UIFont font = Resources.Load<UIFont>("Fonts/" + fontName);
            GetComponent<UILabel>().bitmapFont = font;
        }

        #endregion
    }
}
