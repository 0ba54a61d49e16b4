/*
 * Converts colors to and from an int packed as r, g, b, a from the high byte down, and to and from
 * lowercase rrggbb or rrggbbaa hex. The Color overloads go through Color32, so float channels are
 * quantised to bytes and a round trip can lose precision.
 */
using UnityEngine;


namespace Syrobex
{
    public static class ColorUtility
    {
        /// <summary>
        /// Colorからint型に変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static int ToInt(Color color)
        {
            // Inside this namespace, ColorUtility names this class. The call reaches ToInt32 below
            // after the implicit Color-to-Color32 conversion.
            return ColorUtility.ToInt32(color);
        }

        /// <summary>
        /// int型からColorに変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color FromInt(int color)
        {
            return ColorUtility.FromInt32(color);
        }

        /// <summary>
        /// Colorからstring型に変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string ToString(Color color, bool alpha = true)
        {
            return ColorUtility.ToString32(color, alpha);
        }

        /// <summary>
        /// string型からColorに変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color FromString(string color, bool alpha = true)
        {
            return ColorUtility.FromString32(color, alpha);
        }

        /// <summary>
        /// Color32からint型に変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static int ToInt32(Color32 color)
        {
            // Byte channels are promoted to int before shifting. An r of 128 or more sets the sign
            // bit, so (255, 128, 0, 255) packs to 0xFF8000FF, a negative int.
            return (color.r << 24) | (color.g << 16) | (color.b << 8) | (color.a << 0);
        }

        /// <summary>
        /// int型からColor32に変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color32 FromInt32(int color)
        {
            // Masking with 0xff after each shift drops the sign extension that the arithmetic
            // right shift adds for negative inputs.
            return new Color32(
                (byte)((color >> 24) & 0xff),
                (byte)((color >> 16) & 0xff),
                (byte)((color >> 8) & 0xff),
                (byte)((color >> 0) & 0xff)
            );
        }

        /// <summary>
        /// Color32からstring型に変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string ToString32(Color32 color, bool alpha = true)
        {
            // Example: (255, 128, 0, 255) gives ff8000ff, or ff8000 when alpha is false. No
            // leading # is written.
            return color.r.ToString("x2") + color.g.ToString("x2") + color.b.ToString("x2") + (alpha == false ? string.Empty : color.a.ToString("x2"));
        }

        /// <summary>
        /// string型からColor32に変換する
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color32 FromString32(string color, bool alpha = true)
        {
            const System.Globalization.NumberStyles hex = System.Globalization.NumberStyles.HexNumber;
            // Reads fixed two-character slices, so the input needs 8 characters, or 6 when alpha
            // is false. Shorter strings throw from Substring and non-hex digits throw from
            // byte.Parse. When alpha is false, alpha is set to 255.
            return new Color32(
                byte.Parse(color.Substring(0, 2), hex),
                byte.Parse(color.Substring(2, 2), hex),
                byte.Parse(color.Substring(4, 2), hex),
                alpha == false ? (byte)255 : byte.Parse(color.Substring(6, 2), hex)
            );
        }
    }
}
